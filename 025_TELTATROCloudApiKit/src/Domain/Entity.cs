/*
 * Base of the domain records, with an integer Id, a soft-delete flag and a UTC creation time set
 * when the object is built.
 */
using System;

namespace TELTATRO.CloudApiKit.Domain
{
    public abstract class Entity
    {
        protected Entity()
        {
            if (CreatedOn == null) CreatedOn = DateTime.UtcNow;
        }

        public int Id { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? CreatedOn { get; set; }
    }
}
