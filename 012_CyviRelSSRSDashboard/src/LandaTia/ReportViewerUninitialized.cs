/*
 * Declares an empty exception type that adds nothing to System.Exception.
 */
namespace CyviRel.Client.LandaTia
{
	internal class ReportViewerUninitialized : System.Exception
	{ }
}
