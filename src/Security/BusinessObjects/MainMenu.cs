/*
 * A top-level menu entry with its name, its target URL and SubMenu, a FormList of child forms.
 * MainMenuList keeps such entries in the order they were added.
 */
using System.Collections.Generic;

namespace Security.BusinessObjects
{
    public class MainMenu
    {
        #region Constructors
        public MainMenu()
        {

        }

        /// <summary>
        /// Leaves SubMenu as the empty FormList from its initializer, so an entry without children
        /// still exposes a non-null list.
        /// </summary>
        public MainMenu(string menuName, string navigateURL)
        {
            _menuName = menuName;
            _navigateURL = navigateURL;
        }

        /// <summary>
        /// Replaces the default list with the caller's list; passing null leaves SubMenu null.
        /// </summary>
        public MainMenu(string menuName, string navigateURL, FormList subMenuList)
        {
            _menuName = menuName;
            _navigateURL = navigateURL;
            _subMenuList = subMenuList;
        }

        #endregion

        #region Data Members

        private string _menuName = "";
        private string _navigateURL = "";


        private FormList _subMenuList = new FormList();


    
        #endregion

        #region Properties

        public string MenuName
        {
            get { return _menuName; }
            set { _menuName = value; }
        }

        public string NavigateURL
        {
            get { return _navigateURL; }
            set { _navigateURL = value; }
        }

        public FormList SubMenu
        {
            get { return _subMenuList; }
            set { _subMenuList = value; }
        }

      
        #endregion
    }

    public class MainMenuList : List<MainMenu>
    {
        public MainMenuList()
        {

        }
    }
}
