/*
 * Holds a fixed pair of an identifier and a display name that the lookup list matches and shows.
 * Both values are set once by the constructor and cannot be changed afterwards.
 */
using System;
using System.ComponentModel;

namespace Bramelio.LongList
{
    public class Item : IItem,
        INotifyPropertyChanged
    {
        public String ID
        {
            get
            {
                return _id;
            }
            private set
            {
                _id = value;
            }
        }

        public String Name
        {
            get
            {
                return _name;
            }
            private set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Neither argument is checked, so a null ID or name is kept as given.
        /// </summary>
        public Item(String id, String name)
        {
            this.ID = id;
            this.Name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private String _id;
        private String _name;
    }
}
