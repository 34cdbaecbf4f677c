/*
 * Holds an ordered list of FMAction objects and turns it into, and reads it back from, a
 * pipe-separated text file with one action per line. loadActions adds the parsed lines to the
 * existing list without clearing it, so call clearActions first for a fresh load. saveActions
 * writes each action through actionToText, whose format is the one textToAction reads back. Both
 * file methods catch every exception and only write its message to debug output, so callers get no
 * sign of failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using ZalsaTia.GameObjects;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace ZalsaTia.ActionsCenter
{
    /// <summary>
    /// The XmlSerializer attributes give an ActionsList root with one Action element per entry; the
    /// text methods below don't use them.
    /// </summary>
    [Serializable]
    [XmlRoot("ActionsList")]
    public class ActionList
    {

        private List<FMAction> _Actions;
        public ActionList()
        {
            this._Actions = new List<FMAction>();
        }

        [XmlElement("Action")]
        public List<FMAction> Actions
        {
            get
            {
                return this._Actions;
            }
            set
            {
                this._Actions = value;
            }
        }

        public void addAction(FMAction act)
        {
            this._Actions.Add(act);
        }

        public void remAction(FMAction act)
        {
            this._Actions.Remove(act);
        }
        public void clearActions()
        {
            this._Actions.Clear();
        }

        public void loadActions(string filename)
        {
            try
            {
                using (TextReader textReader = new StreamReader(filename))
                {
                    string line;
                    int pos = 1;
                    StringBuilder sb = new StringBuilder();
                    while ((line = textReader.ReadLine()) != null)
                    {
                        string err = string.Empty;
                        // Lines starting with //, # or ; are skipped. pos still advances, so
                        // reported numbers match the file's line numbers.
                        if (line.StartsWith("//") || line.StartsWith("#") || line.StartsWith(";"))
                        {
                            sb.AppendLine("Line " + pos + " is a comment or empty line");
                        }
                        else
                        {
                            // A parse error gives null plus a message. A line that doesn't start
                            // with "person" gives null with no message, so it is dropped without a
                            // report.
                            FMAction a = textToAction(line, out err);
                            if (a != null)
                                this.addAction(a);

                            if (!err.Equals(string.Empty))
                                sb.AppendLine("Line " + pos + ": " + err);
                            else
                                sb.AppendLine("Line " + pos + " read successfuly.");
                        }
                        pos++;

                    }
                }
                
            }
            catch (Exception ex)
            {
                // Actions added before the failing line stay in the list.
                Debug.WriteLine(ex.Message);
            }
        }

        public void saveActions(string filename)
        {
            try
            {
                using (TextWriter textWriter =  new StreamWriter(filename))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (FMAction act in this._Actions)
                    {
                        sb.AppendLine(this.actionToText(act));
                    }
                    textWriter.Write(sb.ToString());
                    textWriter.Flush();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        private FMAction textToAction(string act, out string erros)
        {
            erros = string.Empty;
            StringBuilder msg = new StringBuilder();
            // The expected form, as actionToText writes it, is person|ID|Guid|attribute|is|value.
            // For "person|123|Guid|Age|is|25" this gives PersonID 123, attribute "Age" and value
            // "25". The split drops empty fields, which moves the later fields to lower indices.
            string[] actionsParams = act.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

            if (act.StartsWith("person"))
            {
                int PersonID = 0;
                int PersonType = -1;

                // A line with fewer than six fields makes an index here or below throw.
                // loadActions catches it and stops reading the rest of the file.
                if (!int.TryParse(actionsParams[1], out PersonID))
                    msg.AppendLine("\tPersonID must me a number from gam files.");
                if (!actionsParams[2].Equals("guid", StringComparison.InvariantCultureIgnoreCase))
                    msg.AppendLine("\tGUID must be written as is to select only that property modifier.");
                if (actionsParams[3] == string.Empty)
                    msg.AppendLine("\tAttribute for reading in GUID must be specified.");

                // The value must parse as an integer, but the FMAction is built from the original
                // string at index 5. Index 4 is never checked.
                if (!int.TryParse(actionsParams[5], out PersonType))
                    msg.AppendLine("\tPerson Type must be a number.");

                if (msg.Length > 0)
                {
                    erros = msg.ToString();
                    return null;
                }

                return new FMAction(DestinationType.PlayerStaff, actionsParams[3], actionsParams[5], PersonID);
            }
            
            return null;


        }


        private string actionToText(FMAction action)
        {
            string act = string.Empty;

            // Only PlayerStaff gets a prefix. Any other destination gives a line starting with |,
            // which textToAction does not read back.
            switch (action.Destination)
            {
                case DestinationType.PlayerStaff:
                    {
                        act = "person";
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // "Guid" and "is" are fixed words. textToAction checks the first case-insensitively
            // and skips over the second.
            act += "|" + action.DestinationID + "|" + "Guid" + "|" + action.Attribute + "|is|" + action.Value;

            return act;
        }


        private void loadXMLFile(string fname, Player p)
        {
        }

        private void loadXMLFileAux(XmlNode elem)
        {
        }
    }
}
