namespace Talnoren
{
    static class StaticText
    {
        // Ribbon
        public const string ConnectToTalnoRen = "Connexion à TalnoRen";
        public const string ConnectedToTalnoRen = "Connecté à TalnoRen";
        public const string ClickToConnectToTalnoren = "Cliquez pour vous connecter à TalnoRen.";
        public const string ClickToDisconnectFromTalnoren = "Cliquez pour vous déconnecter de TalnoRen.";

        // Window texts of the parts of Outlook's compose window that take dropped files
        public const string AttachmentsTitle = "Pièces jointes";
        public const string MessageTitle = "Message";

        // Mail content: {0} number of files, {1} sender, {2} expiry date
        public const string MailContentFormatForOneAttachment = "{1} vous a envoyé {0} fichier par TalnoRen, disponible jusqu'au {2} :";
        public const string MailContentFormatForSeveralAttachments = "{1} vous a envoyé {0} fichiers par TalnoRen, disponibles jusqu'au {2} :";
        // {0} sender
        public const string MailContentFormatForIntroducer = "Fichiers envoyés par {0} avec TalnoRen Outlook.";
    }
}
