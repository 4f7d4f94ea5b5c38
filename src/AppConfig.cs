/*
 * Holds the app's appearance settings and a Blank flag as public fields, so XmlSerializer can read
 * and write them. The static constructor loads them once from AppConfig.xml into CurrentConfig
 * before any member is first used, and Save writes CurrentConfig back to that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Xml.Serialization;

namespace SYNOLOR
{
    public class AppConfig
    {
        public static AppConfig CurrentConfig = null;
        /// <summary>
        /// Built from the running executable's directory, so the file is found beside the program
        /// whatever the working directory is.
        /// </summary>
        public static string CurrentConfigFilePath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\AppConfig.xml";
        public string Skin = "Blue";
        public string Background = "BaseLight";
        public bool Blank = false;
        
        static AppConfig()
        {
            if (File.Exists(CurrentConfigFilePath))
            {
                XmlSerializer r = new XmlSerializer(typeof(AppConfig));
                using (FileStream fs = File.OpenRead(CurrentConfigFilePath))
                {
                    try
                    {
                       CurrentConfig = r.Deserialize(fs) as AppConfig;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // A missing file or any deserialization exception leaves CurrentConfig null, so the
            // field defaults above are used instead.
            if (CurrentConfig == null)
            {
                CurrentConfig = new AppConfig();
            }
        }

        public void Save()
        {
            
            XmlSerializer r = new XmlSerializer(typeof(AppConfig));
            using (FileStream fs = File.Create(CurrentConfigFilePath))
            {
                try
                {
                    r.Serialize(fs, CurrentConfig);
                }
                catch (Exception)
                {

                   
                }
                
            }
        }
    }
}
