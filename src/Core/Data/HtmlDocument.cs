namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// HTML print document whose placeholders are filled in place.
    /// </summary>
    public class HtmlDocument
    {
        public string Text { get; set; }

        public HtmlDocument()
        {
            Text = string.Empty;
        }

        public HtmlDocument(string text)
        {
            Text = text;
        }
    }
}
