/*
 * Holds a group resource together with its relations, split by direction, and its permissions.
 * Relations whose ParentId matches the group's Id become Members, those whose ChildId matches
 * become Parents, and any others are dropped. Both relation sets and the permission set are
 * sorted, and entries the comparers judge equal collapse into one.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class ResourceGroup
    {
        public ResourceGroup(IResource group, IEnumerable<Relation> members, IEnumerable<VirtualPermission> permissions)
        {
            Group = group;
            Members = new SortedSet<Relation>(RelationComparer.Default);
            Parents = new SortedSet<Relation>(RelationComparer.Default);
            foreach (Relation member in members)
            {
                // Checked first, so a relation whose ParentId and ChildId both equal the group's
                // Id goes only to Members.
                if (member.ParentId == group.Id)
                {
                    Members.Add(member);
                }
                else if (member.ChildId == group.Id)
                {
                    Parents.Add(member);
                }
            }
            // Copies the permissions into a sorted set, so changes made later to the caller's
            // sequence do not affect it.
            Permissions = new SortedSet<VirtualPermission>(permissions, VirtualPermissionComparer.Default);
        }

        public IResource Group { get; private set; }
        public ISet<Relation> Members { get; private set; }
        public ISet<Relation> Parents { get; private set; }
        public ISet<VirtualPermission> Permissions { get; private set; }
    }
}
