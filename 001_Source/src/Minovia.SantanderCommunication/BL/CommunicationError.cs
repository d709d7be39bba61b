/*
 * Turns a numeric result code from the remote credit service into a fixed English message. Both
 * service facades create one per response and use the text to fill
 * CreditInformation.ResultMessage.
 */
namespace Minovia.SantanderCommunication.BL
{
    public class CommunicationError
    {
        #region Private variables

        /// <summary>
        /// Assigned only by the constructor and read by GetErrorText.
        /// </summary>
        private int _errorCode;

        #endregion

        #region Constructor

        public CommunicationError(int errorCode)
        {
            _errorCode = errorCode;
        }

        #endregion

        #region Public method

        public string GetErrorText()
        {
            // Zero means success and yields an empty string; the 200-range codes tell at which
            // step the user aborted. Any unlisted value, such as 206 or a negative number, falls
            // to "Unknown problem".
            switch (_errorCode)
            {
                case 0:
                    return string.Empty;
                case 105:
                    return "Back end systems not available";
                case 110:
                    return "Error in request data";
                case 200:
                    return "User Abort before first page is shown";
                case 201:
                    return "User Abort after Option page";
                case 202:
                    return "User Abort after Product Information page";
                case 203:
                    return "User Abort after successful e-certificate authentication";
                case 204:
                    return "User Abort after approval but before signing the contract";
                case 207:
                    return "User Abort in general";
                case 210:
                    return "Application already exists";
                case 211:
                    return "Application denied";
                case 300:
                    return "Authorization failed";
                case 909:
                    return "Technical problem";
                default:
                    return "Unknown problem";
            }
        }

        #endregion
    }
}
