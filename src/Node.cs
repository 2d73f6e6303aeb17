/*
 * Holds a name, a tag object and a synced flag for a list entry, and clips the display name to 750
 * characters at construction.
 */
using OpsMgr.Tools.SecureReference.Properties;

namespace OpsMgr.Tools.SecureReference
{
    internal class Node<TagType> where TagType : class
    {
        string name;
        string displayName;
        TagType tag;
        /// <summary>
        /// Starts true in the constructor; subclasses may override Synced.
        /// </summary>
        bool synced;

        public Node(string nameParam, TagType tagParam)
        {
            name = nameParam;
            tag = tagParam;
            synced = true;
            DisplayName = SecureReferenceCommon.FixForListViewDisplayNameLength(name);
        }

        public string DisplayName {
            get { return displayName; }
            // Protected so that subclasses can replace the clipped name.
            protected set { displayName = value;}
        }

        public TagType Tag
        {
            get { return tag; }
        }

        public virtual bool Synced
        {
            get
            {
                return synced;
            }
            set
            {
                synced = value;
            }
        }
    }
}
