namespace Talnoren
{
    /// <summary>
    /// What the user chose in SendUserControl: Abort goes back to the draft, No sends without
    /// TalnoRen, Yes sends the attachments through TalnoRen.
    /// </summary>
    public enum UploadChoice
    {
        NEW_UPLOAD,
        Abort,
        Yes,
        No
    }
}
