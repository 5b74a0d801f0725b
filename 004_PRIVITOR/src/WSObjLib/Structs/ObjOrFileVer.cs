/*
 * Pairs a file version with an object version and converts the pair to and from the M-Files API
 * type.
 */
using MFilesAPI;

namespace BriviNor.Structs
{
  public class ObjOrFileVer
  {

    public ObjOrFileVer(MFilesAPI.ObjOrFileVer objOrFileVer)
    {
      this.FileVer = new FileVer(objOrFileVer.FileVer);
      this.ObjVer = new ObjVer(objOrFileVer.ObjVer);
    }

    public ObjOrFileVer() {}
   

    /// <summary>
    /// FileVer and ObjVer must both be set. Each converts itself through its own toMFType.
    /// </summary>
    public MFilesAPI.ObjOrFileVer toMFType()
    {
      var objOrFileVer=new MFilesAPI.ObjOrFileVerClass();
      objOrFileVer.FileVer = FileVer.toMFType();
      objOrFileVer.ObjVer = ObjVer.toMFType();
      return objOrFileVer;
    }

    public FileVer FileVer {get;set;}
    public ObjVer ObjVer {get;set;}

  }
}
