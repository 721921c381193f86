/*
 * Holds the set of permission names a user has, built from permission records and a category
 * lookup, and answers membership checks against it.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Models.Permissions;

namespace TELTATRO.CloudApiKit.Helpers
{
    public class UserPermissions
    {
        private HashSet<string> mSet;
        public UserPermissions()
        {
            mSet = new HashSet<string>();
        }

        /// <summary>
        /// Looks up each permission's category id in the map and adds that category's Name. Ids
        /// missing from the map are skipped, and duplicate names collapse into one. The new set
        /// replaces the old one as a whole, and null input leaves an empty set.
        /// </summary>
        public void InitializeSet(List<PermissionModel> permissions,ConcurrentDictionary<int, PermissionCategoryModel>  permissionsMap)
        {
            var hashSet = new HashSet<string>();

            if (permissions != null && permissionsMap != null)
            {
                foreach (var permission in permissions)
                {
                    PermissionCategoryModel pcm = null;
                    if (permissionsMap.TryGetValue(permission.PermissionCategoryId, out pcm))
                    {
                        hashSet.Add(pcm.Name);
                    }
                }
            }
            mSet = hashSet;
        }

        public bool ContainsPermission(string permission)
        {
            if (mSet == null)
                return false;

            // The check uses the set's default string comparer, so it is exact and case-sensitive.
            return mSet.Contains(permission);
        }
    }
}
