/*
 * Describes what a table view shows: a path of names plus an optional list of server objects.
 * Setting Resources also sets Parent and ParentGroup. A list holding exactly one resource makes it
 * the Parent, and also the ParentGroup when its type is a group. Any other list, including null or
 * empty, clears both.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Garvanex.Shell.Data;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews
{
    [Localizable(false)]
    public class TableViewContext
    {
        private IList<ICSObject> _resources;

        public TableViewContext(IList<string> path)
        {
            Path = path;
        }

        public IResource Parent
        {
            get;
            private set;
        }

        public IResource ParentGroup
        {
            get;
            private set;
        }

        public IList<ICSObject> Resources
        {
            get { return _resources; }
            set
            {
                _resources = value;
                // Example: a list holding one group sets Parent and ParentGroup to that group; a
                // single non-group resource sets only Parent; two items clear both.
                if (_resources != null && _resources.Count == 1 && _resources[0] is IResource)
                {
                    Parent = (IResource)_resources[0];
                    ParentGroup = Parent.Type.GetIsGroup() ? Parent : null;
                }
                else
                {
                    Parent = null;
                    ParentGroup = null;
                }
            }
        }

        public IList<string> Path
        {
            get;
            private set;
        }

        public override string ToString()
        {
            // Example: with no resources and path [a, b] the result is "a/b"; otherwise it prints
            // the first object's type, then each object as {type:id}, then the path.
            if (Resources == null || Resources.Count == 0)
            {
                return string.Format("{0}", string.Join("/", Path));
            }
            return string.Format("{0}, {1}, {2}", Resources[0].ObjectType,
                string.Join(",", Resources.Select(x => "{" + x.ObjectType + ":" + x.Id + "}")),
                string.Join("/", Path));
        }
    }
}
