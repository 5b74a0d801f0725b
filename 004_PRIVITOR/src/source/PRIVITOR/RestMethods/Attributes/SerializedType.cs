/*
 * Three serialization forms: JSON, XML, or raw unconverted output.
 */
namespace PRIVITOR
{
	public enum SerializedType
	{
		JSON,
		XML,
		RAW
	}
}
