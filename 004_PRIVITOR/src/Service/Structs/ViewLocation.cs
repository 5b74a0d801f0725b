using System;
using System.ComponentModel;

using PRIVITOR;
using CyviRel.Web.Service.Structs;
using CyviRelAPI;

namespace CyviRel.Web.Service.Structs
{
    public class ViewLocation
    {
        [DefaultValue(false)]
        public Boolean Overlapping;
        public TypedValue OverlappedFolder;
        public string OverlappedFolderValue;

        public ViewLocation(CyviRelAPI.ViewLocation item)
        {
            this.Overlapping = item.Overlapping;
            if (this.Overlapping)
            {
                this.OverlappedFolder = new TypedValue(item.OverlappedFolder);
                this.OverlappedFolderValue = TypedValueConverter.ToString(item.OverlappedFolder);
            }
        }

        public ViewLocation()
        {
        }
    }
}
