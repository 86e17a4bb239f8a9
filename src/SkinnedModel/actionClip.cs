namespace SkinnedModel
{
    /// <summary>
    /// A named range of keyframes (start to end, inclusive) of the "Take 001" clip.
    /// </summary>
    public class actionClip
    {
        public string identifier;
        public int start;
        public int end;

        public actionClip(string identifier, int start, int end)
        {
            this.identifier = identifier;
            this.start = start;
            this.end = end;
        }
    }
}
