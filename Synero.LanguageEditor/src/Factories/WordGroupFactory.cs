using System.Collections.Generic;
using System.Linq;

namespace Synero.LanguageEditor.Factories
{
    /// <summary>
    /// The word groups: every dotted prefix of a word code is a group, e.g. "menu.file.open"
    /// lies in "menu.file", which lies in "menu".
    /// </summary>
    public static class WordGroupFactory
    {
        private static readonly SortedSet<string> m_groups = new SortedSet<string>();

        public static event OnGroupAddedEvent GroupAdded;
        public static event OnGroupDeletedEvent GroupDeleted;

        public static IEnumerable<string> Groups
        {
            get { return m_groups; }
        }

        public static void Init()
        {
            m_groups.Clear();
        }

        public static void Init(List<string> wordCodes)
        {
            Init();
            foreach (string code in wordCodes)
            {
                for (string group = GetGroupParentCode(code); group != ""; group = GetGroupParentCode(group))
                    m_groups.Add(group);
            }
        }

        public static bool IsDescendant(string group, string code)
        {
            return code.StartsWith(group + ".");
        }

        /// <summary>
        /// "menu.file" gives "/language/menu/file"; the empty group is the root element.
        /// </summary>
        public static string GetGroupXPath(string group)
        {
            return string.IsNullOrEmpty(group) ? "/language" : "/language/" + group.Replace('.', '/');
        }

        /// <summary>
        /// "a.b.c" gives "a.b"; a code without a dot gives "".
        /// </summary>
        public static string GetGroupParentCode(string code)
        {
            int dot = code.LastIndexOf('.');
            return dot < 0 ? "" : code.Substring(0, dot);
        }

        /// <summary>
        /// The last part of the code: "a.b.c" gives "c".
        /// </summary>
        public static string GetGroupName(string code)
        {
            return code.Substring(code.LastIndexOf('.') + 1);
        }

        public static bool IsGroupExists(string code)
        {
            return m_groups.Contains(code);
        }

        /// <summary>
        /// Adds the group and the parents it lacks, parents first.
        /// </summary>
        public static void AddGroup(string code)
        {
            string parent = GetGroupParentCode(code);
            if (parent != "" && !IsGroupExists(parent))
                AddGroup(parent);
            if (m_groups.Add(code) && GroupAdded != null)
                GroupAdded(code);
        }

        /// <summary>
        /// Removes the group with its subgroups.
        /// </summary>
        public static void DeleteGroup(string code)
        {
            foreach (string group in m_groups.Where(g => g == code || IsDescendant(code, g)).ToList())
            {
                m_groups.Remove(group);
                if (GroupDeleted != null)
                    GroupDeleted(group);
            }
        }
    }
}
