// Stand-in for the Facebook SDK's call answer (FBResult).
namespace Facebook
{
    /// <summary>
    /// The answer to a Facebook call: Text holds the response body, Error is null on success.
    /// </summary>
    public class FBResult
    {
        public FBResult(string text, string error)
        {
            Text = text;
            Error = error;
        }

        public string Text { get; private set; }

        public string Error { get; private set; }
    }
}
