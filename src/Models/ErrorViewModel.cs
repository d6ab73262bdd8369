/*
 * Carries a request ID to the error view; ShowRequestId is false when null or empty.
 */
namespace BcRead.Models
{
    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId); 
    }
}
