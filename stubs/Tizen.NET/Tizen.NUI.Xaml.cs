// Stand-in for the Tizen platform: the error that a theme file which is not well-formed XML raises,
// with the line and position where reading stopped.
namespace Tizen.NUI.Xaml
{
    using global::System;
    using global::System.Xml;

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, IXmlLineInfo xmlInfo) : base(message)
        {
            this.XmlInfo = xmlInfo;
        }

        public IXmlLineInfo XmlInfo { get; }
    }

    internal class LineInfo : IXmlLineInfo
    {
        public LineInfo(int lineNumber, int linePosition)
        {
            this.LineNumber = lineNumber;
            this.LinePosition = linePosition;
        }

        public int LineNumber { get; }

        public int LinePosition { get; }

        public bool HasLineInfo()
        {
            return true;
        }
    }
}
