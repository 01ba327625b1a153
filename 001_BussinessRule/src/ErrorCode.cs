namespace BussinessRule
{
    /// <summary>
    /// Class for return result
    /// </summary>
    public class ErrorCode
    {
        /// <summary>
        /// Mean that no error
        /// </summary>
        public const int GL_ERROR_SUCCESS = 0;
        /// <summary>
        /// Mean unkown error cause
        /// </summary>
        public const int GL_ERROR_UNKNOWN = -1;
        /// <summary>
        /// Mean that user id is not found
        /// in table Login
        /// </summary>
        public const int GL_ERROR_USER_NOT_FOUND = -10010;
        /// <summary>
        /// mean the password is wrong for login user
        /// </summary>
        public const int GL_ERROR_PASSWORD_NOT_MATCHED = -10011;
        /// <summary>
        /// mean the usertype is wrong for login user
        /// </summary>
        public const int GL_ERROR_USERTYPE_NOT_MATCHED = -10012;
        /// <summary>
        /// mean the user is disabled
        /// </summary>
        public const int GL_ERROR_USER_NOT_ENABLED = -10013;
        /// <summary>
        /// mean the indicated password is same as the old one
        /// </summary>
        public const int GL_ERROR_PASSWORD_REUSED = -10014;
        /// <summary>
        /// mean the password is too simple
        /// </summary>
        public const int GL_ERROR_PASSWORD_TOO_SIMPLE = -10015;
        /// <summary>
        /// mean the login is failed for unkown cause
        /// </summary>
        public const int GL_ERROR_AUTHENCATION_FAILED = -10016;
        /// <summary>
        /// mean the error cause by database
        /// </summary>
        public const int GL_ERROR_DATABASE = -100010000;
    }
}
