namespace Tallarel.nVision.Web
{
    /// <summary>
    /// List of helpdesk error codes.
    /// </summary>
    class HelpdeskErrorCodes
    {
        /// <summary>
        /// Courier port is already in use.
        /// </summary>
        public const int COURIER_PORT_IS_ALREADY_IN_USE = 100;

        /// <summary>
        /// Courier port access has been denied.
        /// </summary>
        public const int COURIER_PORT_ACCESS_DENIED = 101;

        /// <summary>
        /// Unknown error detected while installing the URL Reservation, because of the Courier port.
        /// </summary>
        public const int COURIER_UNKNOWN_ERROR = 102;

        /// <summary>
        /// Http port is already in use.
        /// </summary>
        public const int HTTP_PORT_IS_ALREADY_IN_USE = 200;

        /// <summary>
        /// Http port access has been denied.
        /// </summary>
        public const int HTTP_PORT_ACCESS_DENIED = 201;

        /// <summary>
        /// Unknown error detected while installing the URL Reservation, because of the Http port.
        /// </summary>
        public const int HTTP_UNKNOWN_ERROR = 202;
    }
}
