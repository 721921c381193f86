/*
 * Derives the Uploads and Targets folders from a data root that may contain environment variables,
 * and passes them to the upload and target config settings objects.
 */
using System.IO;

namespace TELTATRO.ElasticPcl
{
    public class ContentServicesStartUpConfigSettings
    {
        public string ElasticsearchUrl { get; set; }
        public string DataRootDir { get; set; }
        /// <summary>
        /// Recomputed on every read; a null DataRootDir makes ExpandEnvironmentVariables throw.
        /// </summary>
        public string ExpandedDataRootDir => System.Environment.ExpandEnvironmentVariables(DataRootDir);
        public string UploadsRootDir => Path.Combine(ExpandedDataRootDir, "Uploads");
        public string TargetsRootDir => Path.Combine(ExpandedDataRootDir, "Targets");
        
        public ElasticUploadConfigSettings LoadUploadTargetConfigSettings(string uploadId, string index)
        {
            return new ElasticUploadConfigSettings(UploadsRootDir, TargetsRootDir, uploadId, index);
        }

        public ElasticTargetConfigSettings LoadTargetConfigSettings(string index)
        {
            return new ElasticTargetConfigSettings(TargetsRootDir, index);
        }
    }
}
