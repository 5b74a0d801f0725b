/*
 * Holds a user name and an email address for a reset request.
 */
namespace BriviNor.Structs.Input
{
	public class ResetPasswordRequest
	{
		public string UserName { get; set; }
        public string EmailAddress { get; set; }
	}
}
