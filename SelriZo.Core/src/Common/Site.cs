using System.Collections.Generic;
using System.IO;

namespace SelriZo.Common
{
    /// <summary>
    /// A site: one database file with its controllers and users.
    /// </summary>
    public class Site
    {
        public Site()
        {
            Controllers = new Dictionary<int, Controller>();
            Users = new Dictionary<int, User>();
        }

        /// <summary>
        /// A site read from its database file; its name is the file name until the Site table
        /// says otherwise.
        /// </summary>
        public Site(string dbFilePath) : this()
        {
            FilePath = dbFilePath;
            SiteName = Path.GetFileNameWithoutExtension(dbFilePath);
        }

        /// <summary>
        /// 0 until the site row is saved.
        /// </summary>
        public int Id { get; set; }

        public string SiteName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public string ConfiguratorPwd { get; set; } = string.Empty;

        public string User1Pwd { get; set; } = string.Empty;

        public string User2Pwd { get; set; } = string.Empty;

        public string User3Pwd { get; set; } = string.Empty;

        /// <summary>
        /// Full path of the database file, extension included.
        /// </summary>
        public string FilePath { get; set; } = string.Empty;

        public Dictionary<int, Controller> Controllers { get; private set; }

        public Dictionary<int, User> Users { get; private set; }

        public void RemoveController(int id)
        {
            Controllers.Remove(id);
        }
    }
}
