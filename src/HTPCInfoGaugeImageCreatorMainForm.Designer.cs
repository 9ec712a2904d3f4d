namespace HTPCInfoGaugeImageCreator
{
    sealed partial class HTPCInfoGaugeImageCreatorMainForm
    {
        [global::Serializable]
        public class GaugeCreatorSettings
        {
            internal static readonly HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings gaugeCreatorDefaultSettings = new HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings()
                                                                                                                     {
                                                                                                                         ResizeWidth = 250,
                                                                                                                         ResizeHeight = 250,
                                                                                                                         GaugeValue = 75,
                                                                                                                         GaugeValueFormat = "<br/>",
                                                                                                                         GaugeEffect = false,
                                                                                                                         GaugeTransparency = true,
                                                                                                                         ImagePath = string.Empty
                                                                                                                     };

            internal int resizeWidth;

            public GaugeCreatorSettings()
            {
            }

            public int ResizeWidth
            {
                get
                {
                    if (resizeWidth <= 0 || resizeWidth > 4096)
                    {
                        return 250;
                    }
                    return resizeWidth;
                }
                set { resizeWidth = value; }
            }

            internal int resizeHeight;

            public int ResizeHeight
            {
                get
                {
                    if (resizeHeight <= 0 || resizeHeight > 4096)
                    {
                        return 250;
                    }
                    return resizeHeight;
                }
                set { resizeHeight = value; }
            }

            internal int gaugeValue;

            public int GaugeValue
            {
                get
                {
                    if (gaugeValue < 0 || gaugeValue > 100)
                    {
                        return 75;
                    }
                    return gaugeValue;
                }
                set { gaugeValue = value; }
            }

            public string GaugeValueFormat { get; set; }

            public bool GaugeEffect { get; set; }

            public bool GaugeTransparency { get; set; }

            public string ImagePath { get; set; }

            internal static string GetSettingsFilePath()
            {
                System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();

                return global::System.String.Format("{0}\\{1}.xml", System.IO.Path.GetDirectoryName(entryAssembly.Location), entryAssembly.GetName().Name);
            }

            internal static HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings LoadSettings()
            {
                try
                {
                    global::System.Xml.Serialization.XmlSerializer deserializer = new global::System.Xml.Serialization.XmlSerializer(typeof(HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings));

                    global::System.IO.FileStream fs = new global::System.IO.FileStream(GetSettingsFilePath(), global::System.IO.FileMode.Open);
                    global::System.Xml.XmlReader reader = global::System.Xml.XmlReader.Create(fs, new global::System.Xml.XmlReaderSettings { DtdProcessing = global::System.Xml.DtdProcessing.Prohibit, XmlResolver = null });
                    HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings deserialized = (HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings)deserializer.Deserialize(reader);
                    fs.Close();

                    return deserialized;
                }
                catch
                {
                    return HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings.gaugeCreatorDefaultSettings;
                }
            }

            internal void SaveSettings()
            {
                try
                {
                    global::System.Xml.Serialization.XmlSerializer serializer = new global::System.Xml.Serialization.XmlSerializer(typeof(HTPCInfoGaugeImageCreatorMainForm.GaugeCreatorSettings));

                    global::System.IO.StreamWriter writer = new System.IO.StreamWriter(GetSettingsFilePath());
                    serializer.Serialize(writer, this);
                    writer.Close();
                }
                catch
                {
                }
            }
        }
    }
}
