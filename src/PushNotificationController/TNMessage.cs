/*
 * Converts TNMessage objects, which carry a service ID, event ID and action URL, to and from XML
 * with DataContractSerializer. ToTNMessage parses a string through an XmlTextReader, and ToXml
 * writes into a StringWriter; each call builds its own serializer, and the two methods share no
 * state.
 */
using System.Runtime.Serialization;

namespace PushNotificationController
{
    [DataContract]
    public class TNMessage
    {
        [DataMember]
        public string ServiceID { get; set; }

        [DataMember]
        public string EventID { get; set; }

        [DataMember]
        public string Actionurl { get; set; }

        internal static TNMessage ToTNMessage(string Msg)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(TNMessage));
            var output = new TNMessage();
            using (System.IO.StringReader stringReader = new System.IO.StringReader(Msg))
            {
                using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(stringReader))
                {
                    // A document that contains a DTD makes parsing throw instead of being
                    // processed.
                    reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    // On success, the result replaces the empty object made above; malformed XML,
                    // or a root element that doesn't match the contract, throws to the caller.
                    output = (TNMessage)serializer.ReadObject(reader);
                }
            }
            return output;
        }

        public static string ToXml(TNMessage sfMsg)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(TNMessage));
            string output;
            using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
            {
                using (System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(stringWriter))
                {
                    serializer.WriteObject(xmlTextWriter, sfMsg);
                    output = stringWriter.GetStringBuilder().ToString();
                }
            }
            return output;
        }
    }
}
