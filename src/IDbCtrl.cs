/*
 * Declares a contract for reading and writing a set of named values. It also exposes Save, Load
 * and Reset operations, whose effects are left to the implementation.
 */
namespace Talnoren
{
    public interface IDbCtrl
    {
        void Save();
        void Load();

        /// <summary>
        /// The product version, contact, Outlook temp path and signed flag have no matching setter
        /// here, so callers of this interface can only read them.
        /// </summary>
        string GetProductVersion();
        string GetContact();
        string GetOfferLabel();
        string GetUsername();
        string GetPassword();
        /// <summary>
        /// Both thresholds are plain ints, and the interface fixes no unit or range for them.
        /// </summary>
        int GetAttachmentSizeThreshold();
        int GetLinkFileSizeThreshold();
        /// <summary>
        /// The expiry date is passed as a string, so its format is up to the implementation.
        /// </summary>
        string GetLastExpiryDate();
        string GetToken();
        bool IsSigned();
        string GetOutlookTempPath();
        int GetClientId();
        int GetUserId();

        void SetOfferLabel(string __label);
        void SetUsername(string __username);
        void SetPassword(string __password);
        void SetAttachmentSizeThreshold(int __sizeThreshold);
        void SetLinkFileSizeThreshold(int __sizeThreshold);
        void SetLastExpiryDate(string __date);
        void SetToken(string __token);

        void Reset();
        void SetClientId(int __clientId);
        void SetUserId(int __userId);
    }
}
