// Stand-in for BruTile's Attribution: the credit text and link of a tile source.
namespace BruTile
{
    public class Attribution
    {
        public Attribution(string text = null, string url = null)
        {
            Text = text ?? string.Empty;
            Url = url ?? string.Empty;
        }

        public string Text { get; private set; }

        public string Url { get; private set; }
    }
}
