/*
 * Task work item with title, description, optional due, start and milestone dates, priority,
 * status, milestone, type and estimated hours. It belongs to a license and optionally to a
 * project, names its assigned and creating users, and holds attached assets and comments.
 */
using System;
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Domain.Projects;

namespace TELTATRO.CloudApiKit.Domain.Tasks
{
    public class TaskObject : Entity
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? MilestoneDate { get; set; }
        public TaskPriority TaskPriority { get; set; }
        public TaskStatus Status { get; set; }
        public TaskMilestone Milestone { get; set; }
        public TaskType TaskType { get; set; }
        public float EstHour { get; set; }
        public int LicenseId { get; set; }
        public License License { get; set; }
        /// <summary>
        /// ProjectId is nullable, so a task can exist at license level with no project.
        /// </summary>
        public int? ProjectId { get; set; }
        public Project Project { get; set; }
        public string AssignedUserId { get; set; }
        public Identity.User AssignedUser { get; set; }
        public string CreatedByUserId { get; set; }
        public Identity.User CreatedByUser { get; set; }
        public ICollection<TaskAsset> TaskAssets { get; set; }
        public ICollection<TaskComment> TaskComments { get; set; }

        public override string ToString()
        {
            // Falls back to the default type name only when Title is null; an empty title is
            // returned as it is.
            return Title ?? base.ToString();
        }
    }
}
