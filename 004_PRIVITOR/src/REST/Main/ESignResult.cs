/*
 * Groups an authentication with one or more signature responses, so a caller may send either a
 * single response or a list.
 */
namespace BriviNor.Structs.Input {
  using Newtonsoft.Json;
  using System.Collections.Generic;

  public class ESignResult {
    public Authentication Authentication;
    public Structs.MFilesAPIJSON.CMFElectronicSignatureResponse ESignResponse;
    public List<Structs.MFilesAPIJSON.CMFElectronicSignatureResponse> ESignResponses;
    public ESignResult() { }
    /// <summary>
    /// When JSON holds a single ESignResponse, it is appended to ESignResponses, and the list is
    /// created if absent, so readers need only check the list. Example: JSON with only
    /// ESignResponse gives a list of one; with both, the single one is added at the end, even if it
    /// already appears. The parameterless constructor does no such merging.
    /// </summary>
    [JsonConstructor]
    public ESignResult(Authentication Authentication, Structs.MFilesAPIJSON.CMFElectronicSignatureResponse ESignResponse, List<Structs.MFilesAPIJSON.CMFElectronicSignatureResponse> ESignResponses)
		{
			this.Authentication = Authentication;
      this.ESignResponse = ESignResponse;
      this.ESignResponses = ESignResponses;
      if ( ESignResponse != null )
      {
        if ( this.ESignResponses == null)
          this.ESignResponses = new List<Structs.MFilesAPIJSON.CMFElectronicSignatureResponse>();
        this.ESignResponses.Add(ESignResponse);
      }
    }
  }
}
