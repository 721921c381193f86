namespace TELTATRO.CloudApiKit.Domain.Identity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Analyzer;
    using Auditing;
    using Auth;
    using Licenses;
    using Messaging;
    using Newtonsoft.Json;
    using Notifications;
    using Permissions;
    using Projects;
    using SourceControl;
    using Subscriptions;
    using Tasks;

    /// <summary>
	/// A user represents actual person who can make posts. They can be logged in or not.
	/// </summary>
	public class User
	{
        #region Model Properties

        /// <summary>
        /// Gets or Sets First Name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or Sets Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or Sets User Location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Gets or Sets User Biography
        /// </summary>
        public string Biography { get; set; }

        /// <summary>
        /// Gets or Sets User last connect time
        /// </summary>
        public DateTime? LastOnline { get; set; }

        /// <summary>
        /// Gets or Sets User last sign-in time
        /// </summary>
        public DateTime? LastSignIn { get; set; }

        /// <summary>
        /// Gets or Sets User last sign-out time
        /// </summary>
        public DateTime? LastSignOut { get; set; }

        /// <summary>
        /// Gets or Sets User Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets User Department
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// Gets or Sets the user's confirmed secondary email address
        /// </summary>
        public string SeconderyEmail { get; set; }

        /// <summary>
        /// Gets or Sets the user's source control properties
        /// </summary>
        public ScmUserProperties SourceControl { get; set; }

        /// <summary>
        /// Gets or sets the avatar for this user
        /// </summary>
        public Avatar Avatar { get; set; }

        #endregion

        #region Model Relationships

        /// <summary>
        /// Per-user claims cached after login; each value is a licence or project id.
        /// </summary>
        public ICollection<MadClaim> AuthClaims { get; set; }

        public ICollection<Permission> Permissions { get; set; }

        public ICollection<LicenseUser> LicenseUsers { get; set; }

        public ICollection<NotificationDeliveryMethod> NotificationDeliveryMethods { get; set; }

        public ICollection<PhoneNumber> PhoneNumbers { get; set; }

        public ICollection<Subscription> Subscriptions { get; set; }

        public ICollection<TaskObject> AssignedTasks { get; set; }

        public ICollection<TaskObject> TasksAsOwner { get; set; }

        public ICollection<Team> Teams { get; set; }

        /// <summary>
        /// Project memberships with the user's role in each.
        /// </summary>
        public ICollection<ProjectUser> UserProjects { get; set; }

        public ICollection<Conversation> OwnerConversations { get; set; }

        public ICollection<Conversation> UserParticipants { get; set; }

        public ICollection<Notification> Notifications { get; set; }

        #endregion

        #region Not stored in any table

        /// <summary>
        /// Computed, so excluded from JSON. A missing part leaves a stray space, e.g. FirstName
        /// "Ann" and null LastName gives "Ann ".
        /// </summary>
        [JsonIgnore]
        public string FullName
		{
			get
			{
                return string.Format("{0} {1}", FirstName, LastName);
            }
		}

        /// <summary>
        /// Returns the first default number, else the first number, else an empty string; null or
        /// empty PhoneNumbers also give an empty string.
        /// </summary>
        [JsonIgnore]
        public string PhoneNumber
        {
            get
            {
                if (PhoneNumbers == null)
                {
                    return string.Empty;
                }

                // Several defaults are allowed; the first in collection order wins.
                var enabled = PhoneNumbers.Where(x => x.IsDefault).ToList();
                if (enabled.Any())
                {
                    return enabled.First().Value;
                }

                var temp = PhoneNumbers.FirstOrDefault();
                return temp == null ? string.Empty : temp.Value;
            }
        }

        /// <summary>
        /// This is not persisted into the database, its only used as a transient property derived from the last online time.
        /// </summary>
        [JsonIgnore]
	    public virtual UserOnlineStatusType OnlineStatus
	    {
	        get
            {
                if (!LastOnline.HasValue)
                {
                    return UserOnlineStatusType.Offline;
                }

                // Measured against UtcNow, so LastOnline must be stored in UTC or the status
                // shifts by the zone offset.
                var lastSeen = DateTime.UtcNow - LastOnline.Value;
                // Bounds are inclusive: seen 5:00 ago is Online, 5:01 to 10:00 Away, beyond that
                // Offline. A future LastOnline gives a negative span and reads as Online.
                if (lastSeen <= new TimeSpan(0, 5, 0))
                {
                    return UserOnlineStatusType.Online;
                }

                if (lastSeen <= new TimeSpan(0, 10, 0))
                {
                    return UserOnlineStatusType.Away;
                }

                return UserOnlineStatusType.Offline;
            }
        }

        #endregion

        /// <summary>
        /// Inherits FullName's stray space when a name part is missing.
        /// </summary>
        public override string ToString()
        {
            return this.FullName;
        }

    }
}
