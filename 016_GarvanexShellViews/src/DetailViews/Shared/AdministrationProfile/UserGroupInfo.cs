/*
 * Gathers one group's relations and permissions. Each relation is sorted into Members when the
 * group is its parent or into Parents when the group is its child. Every permission set on the
 * given profile is collected into Permissions. With a null profile, Permissions stays empty.
 */
using System;
using System.Collections.Generic;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile
{
    public class UserGroupInfo
    {
        public UserGroupInfo(IResource group, IEnumerable<Relation> members, UserProfile userProfile)
        {
            Group = group;
            Members = new SortedSet<Relation>(RelationComparer.Default);
            Parents = new SortedSet<Relation>(RelationComparer.Default);

            foreach (var member in members)
            {
                // A relation that names the group on both sides goes only to Members because of
                // the else-if; relations that do not involve the group are skipped.
                if (member.ParentId == group.Id)
                    Members.Add(member);
                else if (member.ChildId == group.Id)
                    Parents.Add(member);
            }

            this.Permissions = new SortedSet<Enum>(EnumComparer.Default);
            if (userProfile == null)
                return;
            // Each enumerated permission is tested against the profile; enum types other than the
            // two permission types count as not set.
            foreach (var permission in AdministrationProfilePageViewModel.EnumerateAllPermissions())
                if (AdministrationProfileHelpers.IsPermissionSet(userProfile, permission))
                    this.Permissions.Add(permission);
        }

        public IResource Group { get; private set; }
        public ISet<Relation> Members { get; private set; }
        public ISet<Relation> Parents { get; private set; }
        public ISet<Enum> Permissions { get; private set; }
    }
}
