/*
 * Loads the participant directory XML under a root directory and finds participant elements by
 * their cz.ICP identifier. Create returns null when the file is missing, so callers must check the
 * result before looking anything up. A lookup runs one XPath query; in debug mode a miss for
 * VZP_TEST_ICP retries with the participant whose alias is CZ9TEST2. Both public methods trace
 * entry and exit through the class's BooleanSwitch.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using ECommunicationServer;

namespace ECommunicationServerService
{
    public class MedicalNetParticipantDatabase
    {
        private XmlDocument doc = null;
        private const string PARTICIPANTDIRECTORYXMLPATH = "data\\medical-net\\workingdata\\ParticipantDirectory.xml";
        private const string VZP_TEST_ICP = "91054654";

        /// <summary>
        /// The switch is named after the lower-cased class name and defaults to enabled ("1"), so
        /// tracing is on unless configuration turns it off.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(MedicalNetParticipantDatabase).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(MedicalNetParticipantDatabase).ToString(), "1");

        public MedicalNetParticipantDatabase(XmlDocument doc)
        {
            this.doc = doc;
            // The debug flag is copied once at construction; later changes to
            // ServerContext.IsDebugMode do not reach an existing instance, though the property can
            // be set directly.
            this.IsDebugMode = ServerContext.IsDebugMode;
        }

        public bool IsDebugMode { get; set; }

        public static MedicalNetParticipantDatabase Create(String cgmrootdir)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Create|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), cgmrootdir));
            MedicalNetParticipantDatabase result;
            String fileName = resolveParticipantDirectoryFilePath(cgmrootdir);
            if (File.Exists(fileName))
            {
                // Setting XmlResolver to null stops the loader from fetching external resources
                // that the file refers to.
                XmlDocument doc = new XmlDocument() 
                { 
                    XmlResolver = null 
                };
                doc.Load(fileName);
                result = new MedicalNetParticipantDatabase(doc);
            }
            else
            {
                result = null;
            }
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Create|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
            return result;
        }

        private static string resolveParticipantDirectoryFilePath(string valvivexRootDir)
        {
            return Path.Combine(valvivexRootDir, PARTICIPANTDIRECTORYXMLPATH);
        }

        public XmlElement LookupMedicalNetParticipant(String icp)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+LookupMedicalNetParticipant|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), icp));
            String xpath = generateXpath(icp);
            // SelectSingleNode returns the first match in document order, or null when no
            // participant carries that identifier.
            XmlElement nElement = doc.SelectSingleNode(xpath) as XmlElement;
            if (nElement == null && IsDebugMode && VZP_TEST_ICP.Equals(icp))
            {
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|DEBUG - return dummy participant", ssIntf.DisplayName));
                nElement = doc.SelectSingleNode("/Participants/Participant[Alias/text()='CZ9TEST2']") as XmlElement;
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|DEBUG - found dummy participant|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), nElement));
            } 
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-LookupMedicalNetParticipant|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), nElement));
            return nElement;
        }


        internal static string generateXpath(string icp)
        {
            return String.Format(
"/Participants/Participant[AdditionalIdentifiers/AdditionalIdentifier[@name=\"cz.ICP\"]/text()=\"{0}\"]",
icp);
        }
    }
}
