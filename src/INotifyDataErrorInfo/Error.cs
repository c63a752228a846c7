namespace ValidationMethods.INotifyDataErrorInfo
{
    /// <summary>
    /// Holds the message and severity of a validation error
    /// </summary>
    public class Error
    {
        #region Fields
        /// <summary>
        /// This default is always overwritten, because the only constructor assigns Severity.
        /// </summary>
        private Severity _severity = Severity.ERROR;

        private string _message = string.Empty;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// assign the parameter to the properties
        /// </summary>
        /// <param name="message"></param>
        /// <param name="severity"></param>
        public Error(string message, Severity severity)
        {
            Message = message;
            Severity = severity;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///  get or set the error message
        /// </summary>
        public string Message
        {
            get
            {
                // The message may be null if null was passed in.
                return this._message; 
            }

            set
            {
                this._message = value;
            }
        }

        /// <summary>
        /// get or set the severity
        /// </summary>
        public Severity Severity
        {
            get
            {
                return this._severity;
            }

            set
            {
                this._severity = value;
            }
        }

        #endregion Properties

        /// <summary>
        /// string representation
        /// </summary>
        /// <returns>return the error message</returns>
        public override string ToString()
        {
            // Only the message is returned, so lists that display an Error show its text without
            // the severity.
            return this.Message;
        }
    }
}
