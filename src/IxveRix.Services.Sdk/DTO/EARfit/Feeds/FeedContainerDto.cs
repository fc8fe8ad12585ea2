/*
 * Maps an XML document whose root element is named xml and whose content child becomes Feed.
 */
using System.Xml.Serialization;

namespace IxveRix.Services.Sdk.DTO.EARfit.Feeds
{
    [XmlRoot("xml")]
    public class FeedContainerDto
    {
        [XmlElement("content")]
        public FeedDto Feed { get; set; }
    }
}
