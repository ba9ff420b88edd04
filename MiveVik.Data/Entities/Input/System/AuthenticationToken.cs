namespace MiveVik.Data.Entities.Input.System
{
	/// <summary>
	/// What a client sends, encrypted, in its authorization header: the account and its private key.
	/// </summary>
	public class AuthenticationToken
	{
		public long AccountID { get; set; }
		public global::System.Guid PrivateKey { get; set; }
	}
}
