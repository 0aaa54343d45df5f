/*
 * Holds the outcome of a login: a token string or an error message.
 */
namespace MSProjectCore.Models
{
    public class LoginResult
    {
        public string TokenValue { get; set; }
        public string ErrorMessage { get; set; }
    }
}
