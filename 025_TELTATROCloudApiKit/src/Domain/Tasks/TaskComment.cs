/*
 * Comment on a task by a user. ParentTaskCommnentId, when set, nests it under another comment, and
 * null means a top-level comment.
 */
namespace TELTATRO.CloudApiKit.Domain.Tasks
{
    public class TaskComment : Entity
    {
        public int TaskId { get; set; }
        public TaskObject Task { get; set; }
        public int? ParentTaskCommnentId { get; set; }
        public TaskComment ParentTaskCommnent { get; set; }
        public string CreatedByUserId { get; set; }
        public Identity.User CreatedByUser { get; set; }
        public string Comment { get; set; }

    }
}
