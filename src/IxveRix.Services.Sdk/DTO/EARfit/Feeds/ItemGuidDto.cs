/*
 * Serializes as an element whose text is Value and whose isPermaLink attribute is IsPermanentLink.
 */
using System;
using System.Xml.Serialization;

namespace IxveRix.Services.Sdk.DTO.EARfit.Feeds
{
    public class ItemGuidDto
    {
        /// <summary>
        /// Gives each new instance a fresh random GUID string and the text "false". XmlSerializer
        /// runs this constructor before it reads, so an item with no isPermaLink attribute keeps
        /// "false".
        /// </summary>
        public ItemGuidDto()
        {
            Value = Guid.NewGuid().ToString();
            IsPermanentLink = "false";
        }

        [XmlAttribute("isPermaLink")]
        public string IsPermanentLink { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
