/*
 * Lazily walks site element trees breadth-first and yields every element, roots first, then each
 * level of children. Child lists that are null count as empty.
 */
using IxveRix.Services.Sdk.DTO;
using System.Collections.Generic;
using System.Linq;

namespace IxveRix.Services.Sdk.Extensions
{
    public static class SiteElementExtensions
    {
        public static IEnumerable<SiteElementDto> Flatten(this IEnumerable<SiteElementDto> rootElementList)
        {
            // Roots are copied when enumeration begins; for root A with children B and C, and B
            // with child D, the order is A, B, C, D.
            var elementQueue = new Queue<SiteElementDto>(rootElementList);

            while (elementQueue.Count > 0)
            {
                SiteElementDto element = elementQueue.Dequeue();
                // Children are read only after the consumer resumes, so stopping early never
                // touches them.
                yield return element;

                IEnumerable<SiteElementDto> childElements = element.ChildElements;
                foreach (var childElement in childElements ?? Enumerable.Empty<SiteElementDto>())
                {
                    elementQueue.Enqueue(childElement);
                }
            }
        }

        public static IEnumerable<SiteElementDto> Flatten(this SiteElementDto rootElement)
        {
            // Wraps the single root so it follows the same traversal.
            return new[] { rootElement }.Flatten();
        }
    }
}
