/*
 * Maps a feed's title element and its item elements. Because FeedItems uses XmlElement rather than
 * XmlArray, items repeat directly under the feed with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxveRix.Services.Sdk.DTO.EARfit.Feeds
{
    public class FeedDto
    {
        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("item")]
        public List<FeedItemDto> FeedItems { get; set; }
    }
}
