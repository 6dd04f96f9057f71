namespace Talnoren
{
    /// <summary>
    /// A link file made by LinkFileService.CreateLinkFileFrom, attached in the place of a file too
    /// big for the mail.
    /// </summary>
    class LinkFile
    {
        public LinkFile(string __filePath, string __originalPath)
        {
            FilePath = __filePath;
            OriginalPath = __originalPath;
        }

        public string FilePath { get; private set; }
        public string OriginalPath { get; private set; }
    }
}
