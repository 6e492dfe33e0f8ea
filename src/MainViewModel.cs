/*
 * Holds the data behind the two grids. User raises PropertyChanged with the property's name from
 * every setter, so bound rows refresh when a value changes. MainViewModel starts with a source
 * list of generated users and an empty destination list. The setters of Data and DestinationData
 * raise no notification, so replacing either collection after binding does not update the view.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using System.Linq;

namespace SilverlightApplication9
{
    public class User : INotifyPropertyChanged
    {
        int id;
        String userName;
        DateTime lastLoginDate;
        Boolean active;
        Boolean approved;


        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("Id");
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                OnPropertyChanged("UserName");
            }
        }

        public DateTime LastLoginDate
        {
            get { return lastLoginDate; }
            set
            {
                lastLoginDate = value;
                OnPropertyChanged("LastLoginDate");
            }
        }

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                OnPropertyChanged("Active");
            }
        }

        public bool Approved
        {
            get { return approved; }
            set
            {
                approved = value;
                OnPropertyChanged("Approved");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged is null when nothing has subscribed, so the check avoids calling a
        /// missing handler.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class MainViewModel
    {
        ObservableCollection<User> data;
        ObservableCollection<User> destinationData;    
    
        public ObservableCollection<User> Data
        {
            get { return data; }
            set { data = value; }
        }

        public ObservableCollection<User> DestinationData
        {
            get { return destinationData; }
            set { destinationData = value; }
        }

        public MainViewModel()
        {
            // GenerateData assigns the data field directly instead of returning a list.
            GenerateData(10);
            // The destination starts empty and is filled only by drops.
            destinationData = new ObservableCollection<User>();
        }

        void GenerateData(int count)
        {
            // Builds count users with ids from 0 to count-1. For x = 3: Active is false (3 % 2 =
            // 1), Approved is true (3 % 3 = 0), LastLoginDate is three days before now, and
            // UserName is "User 3".
            data = new ObservableCollection<User>(Enumerable.Range(0, count).Select(x => new User()
            {
                Id = x,
                Active = x % 2 == 0,
                Approved = x % 3 == 0,
                LastLoginDate = DateTime.Now.AddDays(-x),
                UserName = "User " + x,               
                
            }).ToList());
        }
    }
}
