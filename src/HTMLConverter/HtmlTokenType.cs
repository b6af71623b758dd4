namespace HTMLConverter
{
    /// <summary>
    /// Specific type of html tokens used by Html pre-parser
    /// </summary>
    internal enum HtmlTokenType
    {
        /// <summary>Beginning of an opening XML element: &lt;</summary>
        OpeningTagStart,

        /// <summary>Beginning of a closing XML element: <code>&lt;/</code></summary>
        ClosingTagStart,

        /// <summary>Tag closing symbol: &gt;</summary>
        TagEnd,

        /// <summary>Empty tag closing symbol: /&gt;</summary>
        EmptyTagEnd,

        /// <summary>Equal symbol: =</summary>
        EqualSign,

        /// <summary>Uninterpreted set of characters (usually xml tag or attribute name or a Html entity or numeric character reference)</summary>
        Name,

        /// <summary>Unquoted set of characters (usually attribute value)</summary>
        Atom,

        /// <summary>Text string content</summary>
        Text,

        /// <summary>Comment string</summary>
        Comment,

        /// <summary>End of file or end of string</summary>
        EOF
    }
}
