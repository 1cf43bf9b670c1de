/*
 * Checks TNMessage XML handling: a message written by ToXml and read back by ToTNMessage keeps its
 * fields, and XML carrying a DOCTYPE is rejected.
 */
using System.Runtime.Serialization;
using System.Xml;
using PushNotificationController;
using Xunit;

namespace Backend.Tests
{
    public class TNMessageTests
    {
        [Fact]
        public void MessageSurvivesXmlRoundTrip()
        {
            var message = new TNMessage { ServiceID = "service", EventID = "event", Actionurl = "https://store.example.com/action" };
            TNMessage read = TNMessage.ToTNMessage(TNMessage.ToXml(message));
            Assert.Equal(message.ServiceID, read.ServiceID);
            Assert.Equal(message.EventID, read.EventID);
            Assert.Equal(message.Actionurl, read.Actionurl);
        }

        [Fact]
        public void MessageWithDoctypeIsRefused()
        {
            // Prefixing a DOCTYPE to otherwise valid output isolates that declaration as the cause
            // of failure.
            string xml = "<!DOCTYPE TNMessage>" + TNMessage.ToXml(new TNMessage { EventID = "event" });
            var exception = Assert.Throws<SerializationException>(() => TNMessage.ToTNMessage(xml));
            // The XML reader's error arrives wrapped inside the SerializationException.
            Assert.IsType<XmlException>(exception.InnerException);
        }
    }
}
