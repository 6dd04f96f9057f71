/*
 * Holds send options in public fields and has no logic; a new instance has every flag false, both
 * keys null and both numbers zero.
 */
using System;

namespace Talnoren
{
    public class SendConfigurationData
    {
        public Boolean IsSendLocked;
        public String SendLockKey;

        public Boolean IsFilesLocked;
        public String FilesLockKey;
        public Boolean NeedDowloadFeedback;
        public Boolean AcceptOnlyAuthenticatedRecipient;
        public Boolean NeedEmailCopy;
        public Boolean NeedDeleteFilesAfterDownload;

        public int Availablity;

        public int SendLifetime;

    }
}
