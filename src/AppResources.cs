namespace HTPCInfoGaugeImageCreator
{
  static class AppResources
  {
    internal const string ProductTitle = "HTPC Info Gauge Image Creator";
    /// <summary>
    /// Each label and its pattern are split by '|'. Several patterns within one entry are split by
    /// ';'.
    /// </summary>
    internal const string OpenFileProperty = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*";
    /// <summary>
    /// The counts 101 and 21 must match the steps 1 and 5 in SaveAllFiles.
    /// </summary>
    internal const string AllImagesOrJustOneImageProperty = "Create all 101 images (0..100)?\nYes: every level. No: every fifth level (21 images).";
    // {0} is the folder, {1} the level; '/' works as the separator on Windows and Linux alike.
    internal const string ImageLevelProperty = "{0}/{1}.png";
    internal const string ImagesCreatedProperty = "The images have been created.";
    internal const string ImagesNotCreatedProperty = "The images could not be created.";
    internal const string NothingToGenerateProperty = "There is nothing to generate on this tab.";
    internal const string KilowattsProperty = " kW";
  }
}
