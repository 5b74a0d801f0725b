/*
 * Copies an M-Files view location. When the view overlaps a folder, it stores that folder both as
 * a TypedValue and as its converter string. Otherwise both stay null.
 */
using System;
using System.ComponentModel;

using PRIVITOR;
using BriviNor.Structs;
using MFilesAPI;

namespace BriviNor.Structs
{
    public class ViewLocation
    {
        [DefaultValue(false)]
        public Boolean Overlapping;
        public TypedValue OverlappedFolder;
        public string OverlappedFolderValue;

        public ViewLocation(MFilesAPI.ViewLocation item)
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
