using System.IO;

namespace TELTATRO.ElasticPcl
{
  /// <summary>
  /// This class provides the Upload tool with necessary config flags and paths
  /// to help with Uploading ES data
  /// </summary>
  public class ElasticUploadConfigSettings
  {
		// upload ID; a relative directory under the uploads root directory
    public string UploadId
    {
      get; private set;
    }

    // root directory of the upload, combined from the uploads root directory and the upload ID
    public string UploadsIdRootDir
    {
      get; private set;
    }

    public ElasticTargetConfigSettings UploadTargetConfigSettings
    {
      get; private set;
    }

		public ElasticTargetConfigSettings TargetConfigSettings
    {
      get; private set;
    }

    public ElasticUploadConfigSettings(string uploadsRootDir, string targetsRootDir, string uploadId, string index)
    {
      // upload settings
      this.UploadId = uploadId;
      this.UploadsIdRootDir = Path.Combine(uploadsRootDir, uploadId);
      this.UploadTargetConfigSettings = new ElasticTargetConfigSettings(this.UploadsIdRootDir, index);

      // target settings
      this.TargetConfigSettings = new ElasticTargetConfigSettings(targetsRootDir, index);
    }
  }
}
