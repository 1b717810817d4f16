/*
 * Signature for a callback taking a bool flag and a byte buffer, returning bytes.
 */
namespace GooglePlayGames.BasicApi
{
	public delegate byte[] BufferEncrypter (bool encrypt, byte[] data);
}
