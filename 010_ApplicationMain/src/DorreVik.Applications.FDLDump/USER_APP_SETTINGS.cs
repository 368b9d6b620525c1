/*
 * Holds a window's location, client size and state plus an FDL folder path in one serializable
 * object; the constructor fills in only the path, and every property is a plain field wrapper
 * hidden from property grids.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace DorreVik.Applications.FDLDump
{
    [Serializable()]
    public class UserAppSettings
    {
        /// <summary>
        /// Until set, these hold Point.Empty, Size.Empty and FormWindowState.Normal.
        /// </summary>
        private Point location;
        private Size clientSize;
        private FormWindowState windowState;
        private string fdlPath;

        public UserAppSettings()
        {
            // The working directory is saved and put back afterwards, so callers see it unchanged;
            // the path comes from the executable's folder, e.g. C:\Tools gives C:\Tools\FDT/fdl.
            string path = Environment.CurrentDirectory;
            string appdir = Path.GetDirectoryName(Application.ExecutablePath);
            Environment.CurrentDirectory = appdir;
            this.fdlPath = Path.Combine(appdir, @"FDT/fdl");
            Environment.CurrentDirectory = path;
        }

        [Browsable(false)]
        public Point Location
        {
            get
            {
                return this.location;
            }

            set
            {
                this.location = value;
            }
        }
        [Browsable(false)]
        public Size ClientSize
        {
            get
            {
                return this.clientSize;
            }

            set
            {
                this.clientSize = value;
            }
        }
        [Browsable(false)]
        public FormWindowState WindowState
        {
            get
            {
                return this.windowState;
            }

            set
            {
                this.windowState = value;
            }
        }


        [Browsable(false)]
        public string FdlPath
        {
            get
            {
                return this.fdlPath;
            }
            // Any string is stored as given, with no check that the folder exists.
            set
            {
                this.fdlPath = value;   
            }
        }
    }
}
