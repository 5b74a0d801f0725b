/*
 * JavaScript test that treats truthy values, and also '', false and 0, as non-empty.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.Configuration
{
	public static class JsPath
	{
		public const string NotEmpty = "( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )";
	}

}
