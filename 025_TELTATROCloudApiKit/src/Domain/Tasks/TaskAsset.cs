/*
 * File asset attached to a task, tagged with an AssetType and with the id and user of the
 * uploader.
 */
using System;

namespace TELTATRO.CloudApiKit.Domain.Tasks
{
    public class TaskAsset : Asset
    {
        public int TaskId { get; set; }
        public TaskObject Task { get; set; }
        public AssetType Type { get; set; }
        public virtual string UploadedByUserId { get; set; }
        public virtual Identity.User UploadedByUser { get; set; }
    }
}
