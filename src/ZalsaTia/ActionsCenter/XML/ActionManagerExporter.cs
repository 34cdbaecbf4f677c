/*
 * Holds a command with its category, registration flag and list of actions for XML serialization
 * under the ActionManager root element; the parameterless constructor, which XmlSerializer uses,
 * starts with an empty ActionList.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace ZalsaTia.ActionsCenter.XML
{
    [XmlRootAttribute("ActionManager")]
    public class ActionManagerExporter
    {
        private bool registered;
        private string command;
        private string category;
        private ActionList actions;

        public ActionManagerExporter(string cmd,string cat ,bool isreg,ActionList acts)
        {
            registered = isreg;
            command = cmd;
            category = cat;
            actions = acts;
        }

        public ActionManagerExporter()
        {
            actions = new ActionList();
        }

       


        [XmlElement("Command")]
        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        [XmlElement("Category")]
        public string Category
        {
            // The category is always returned in upper case, so exported XML carries the
            // upper-case form whatever was stored.
            get { return category.ToUpper(); }
            set { category = value; }
        }

        [XmlElement("Registered")]
        public bool Registered
        {
            get { return registered; }
            set { registered = value; }
        }


        [XmlElement("Actions")]
        public ActionList Actions
        {
            get { return actions; }
            set { actions = value; }
        }

        /// <summary>
        /// Shows only the command text, not the category or actions.
        /// </summary>
        public override string ToString()
        {
            return command;
        }
    }
}
