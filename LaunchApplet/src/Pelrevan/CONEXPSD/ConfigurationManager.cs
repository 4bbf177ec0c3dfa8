using System.IO;
using System.Xml.Serialization;
using Pelrevan.CONEXPSD.XSD;

namespace Pelrevan.CONEXPSD
{
    public class ConfigurationManager
    {
        private PelrevanCONEXPSDConfiguration m_config;
        private static ConfigurationManager m_configurationManager;
        private XmlSerializer m_configSerializer;

        public PelrevanCONEXPSDConfiguration Config
        {
            get
            {
                return m_config;
            }
        }

        /// <summary>
        /// Created on the first call and shared afterwards. Config stays null until a load
        /// succeeds.
        /// </summary>
        public static ConfigurationManager GetInstance()
        {
            if (m_configurationManager == null)
            {
                m_configurationManager = new ConfigurationManager();
            }

            return m_configurationManager;
        }

        public void loadConfiguration(string fileName)
        {
            m_configSerializer = new XmlSerializer(typeof(PelrevanCONEXPSDConfiguration));

            using (TextReader reader = new StreamReader(fileName))
            {
                // Config is replaced only after Deserialize succeeds. A file that does not match
                // the schema class throws, keeps the previous value and still closes the file.
                m_config = (PelrevanCONEXPSDConfiguration)m_configSerializer.Deserialize(reader);
            }
        }
    }
}
