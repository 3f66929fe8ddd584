/*
 * Fixes HTML_INPUT as the default HTML control type for template attributes.
 */
using System;

namespace Synero.Generator.Model
{
    public class TemplateAttributeConstants
    {
        public struct Defaults
        {
            public const EHTMLControlType Type = EHTMLControlType.HTML_INPUT;
        }
    }
}
