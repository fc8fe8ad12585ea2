/*
 * Maps one item element as follows: link to Link, title to Name, description to Content and
 * enclosure to ImageLink, each read as the element's text. The property names differ from the
 * element names, so the attributes alone decide the mapping.
 */
using System.Xml.Serialization;

namespace IxveRix.Services.Sdk.DTO.EARfit.Feeds
{
    public class FeedItemDto
    {
        [XmlElement("link")]
        public string Link { get; set; }

        [XmlElement("title")]
        public string Name { get; set; }

        [XmlElement("description")]
        public string Content { get; set; }

        [XmlElement("enclosure")]
        public string ImageLink { get; set; }
    }
}
