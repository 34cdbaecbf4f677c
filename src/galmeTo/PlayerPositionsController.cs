/*
 * Shows a player's position ratings on the page and writes edits back. load copies fifteen
 * Positions values into elements named by resolved ids. It then rebuilds the training-positions
 * table: for each training position it adds one row by script and records that row's id in
 * defaultSaveIgnoreItems. save(string) hands the changed data to defaultSave with those ids
 * excluded and reports any errors to the page. It then reads each training row's label back into
 * the player. load must run before save(string), so the ignore list matches the rows on the page.
 */
using System;
using System.Collections.Generic;
using MonoMac.AppKit;
using MonoMac.WebKit;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace galmeTo
{
    class PlayerPositionsController : FMRTEController
    {
        private HTMLTable trainingPosTable = null;
		
		/// <summary>
		/// These are the ids of the training-position rows added by load. defaultSave skips them,
		/// and save(string) writes them back itself.
		/// </summary>
		private List<string> defaultSaveIgnoreItems = new List<string>();
		
		/// <summary>
		/// The edited player, set once in the constructor and read by both load and save.
		/// </summary>
		private Player currentP = null;
		
		// this class has a listener of save game button click event. when the user decides to save the whole game
		public SaveGameButtonClickListener saveGameListener = new SaveGameButtonClickListener();
	  
	  
        /// <summary>
        /// The base receives the player's memory address as a string id. Errors here are logged and
        /// shown, not thrown.
        /// </summary>
        internal PlayerPositionsController(Player p, DomHtmlDocument parentIFrame, WebScriptObject s, ITopBarLinks topBarLinks)
            : base(string.Empty + p.MemoryAddress, s, topBarLinks)
        {
            try
            {
                iframe = parentIFrame;
                currentP = p;
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                MessageBox.Show(StringResolver.ResolveString(982770834) + e.Message);
            }
        }

		
		internal void Dispose()
        {
			try
            {
				
			}
			catch (Exception e)
            {
				ErrorLogger.createErrorLog(e);
				MessageBox.Show(StringResolver.ResolveString(982770834) + e.Message);
			}
		}

		public override void save()
        {
			
		}

        public override void load()
        {
            try
            {
                setHTMLElementValue(StringResolver.ResolveString(982770876), string.Empty + currentP.Positions.DefensiveMidfielder);
                setHTMLElementValue(StringResolver.ResolveString(982770913), string.Empty + currentP.Positions.Goalkeeper);
                setHTMLElementValue(StringResolver.ResolveString(982770941), string.Empty + currentP.Positions.Sweeper);
                setHTMLElementValue(StringResolver.ResolveString(982770966), string.Empty + currentP.Positions.AttackerCentral);
                setHTMLElementValue(StringResolver.ResolveString(982770999), string.Empty + currentP.Positions.AttackingMidCentral);
                setHTMLElementValue(StringResolver.ResolveString(982771036), string.Empty + currentP.Positions.AttackingMidLeft);
                setHTMLElementValue(StringResolver.ResolveString(982771070), string.Empty + currentP.Positions.AttackingMidRight);
                setHTMLElementValue(StringResolver.ResolveString(982771105), string.Empty + currentP.Positions.DefenderCentral);
                setHTMLElementValue(StringResolver.ResolveString(982771138), string.Empty + currentP.Positions.DefenderLeft);
                setHTMLElementValue(StringResolver.ResolveString(982771168), string.Empty + currentP.Positions.DefenderRight);
                setHTMLElementValue(StringResolver.ResolveString(982771199), string.Empty + currentP.Positions.MidfielderCentral);
                setHTMLElementValue(StringResolver.ResolveString(982771234), string.Empty + currentP.Positions.MidfielderLeft);
                setHTMLElementValue(StringResolver.ResolveString(982771266), string.Empty + currentP.Positions.MidfielderRight);
                setHTMLElementValue(StringResolver.ResolveString(982771299), string.Empty + currentP.Positions.WingBackLeft);
                setHTMLElementValue(StringResolver.ResolveString(982771329), string.Empty + currentP.Positions.WingBackRight);
                // The old table is cleaned before a new one is created, so loading again does not
                // leave the previous instance in use.
                cleanGUIElement(trainingPosTable);
                trainingPosTable = new HTMLTable(iframe, StringResolver.ResolveString(982771360));


                if (currentP.NumberOfTrainingPositions > 0)
                {
					// The list is cleared so ids from an earlier load do not pile up.
					defaultSaveIgnoreItems.Clear();
                    executarJS(StringResolver.ResolveString(982771384));
                    trainingPosTable.Visibility = Visibility.Visible;
                    string id, val;
                    foreach (TrainingNewPosition t in currentP.NewPositionsTraining)
                    {
                        val = t.Position.ToString();
                        id = StringResolver.ResolveString(982765755) + t.Position;

                        // adding the ID into the list of default save ignore Items (it's because it does not have a getter/setter)
						defaultSaveIgnoreItems.Add(id);
						
                        // Each row script is built from the position name, the row id (prefix plus
                        // position) and the current value.
                        executarJS(StringResolver.ResolveString(982771415) + val + StringResolver.ResolveString(982727728) + id + StringResolver.ResolveString(982721263) + t.Value.ToString() + StringResolver.ResolveString(982741127));
                    }
                }
                else
                {
                    // A player with no training positions gets a collapsed table and no rows.
                    trainingPosTable.Visibility = Visibility.Collapsed;
                }

                executarJS(StringResolver.ResolveString(982776289));
                executarJS(StringResolver.ResolveString(982771443));
                executarJS(StringResolver.ResolveString(982774147));
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                throw e;
            }
        }
		
		/// <summary>
		/// This is the save path with data. The parameterless override does nothing here.
		/// </summary>
		public void save(string changedData)
        {
			try
            {
                // default save - if there are issues when the user is inputing data
				string errors = defaultSave(changedData, currentP, defaultSaveIgnoreItems, true);
				// defaultSave returns errors as text split by newlines. Each line is sent to the
				// page by script, and then the exception stops the save before the training values
				// and the status message.
				if (!errors.Equals(string.Empty)) { 
					foreach(string erro in errors.Split(new string[] { Environment.NewLine } , StringSplitOptions.None)) 
						iframe.EvaluateWebScript(StringResolver.ResolveString(982726047) + erro + StringResolver.ResolveString(982725189));
					throw new Exception(StringResolver.ResolveString(982726076) + errors);
				}
				
				
				if (currentP.NumberOfTrainingPositions > 0) {
					// training positions
					HTMLLabel positionValueLabel;
					byte tempByte = 0; string labelContent;
					string positionID;
					foreach (TrainingNewPosition t in currentP.NewPositionsTraining)
            		{
						// The id is rebuilt with the same prefix-plus-position rule that load
						// used, so each label matches its row.
						positionID = StringResolver.ResolveString(982765755) + t.Position;
						positionValueLabel = new HTMLLabel(iframe, positionID);
						tempByte = 0;
						labelContent = positionValueLabel.Text;
						// Only whole numbers from 0 to 255 are stored. For example, "300" or an
						// empty label fails to parse, the value stays as it was, and the label
						// object is disposed.
						if (byte.TryParse(labelContent, out tempByte)) { 
							t.Value = tempByte;
						} else {
							positionValueLabel.Dispose();
						}
					}						
				}
				
				// The status message is set only after both the default save and the training
				// values have been handled without an exception.
				MainWindowController.getInstance().setSpanText(StringResolver.ResolveString(982726122), StringResolver.ResolveString(982771469));
			} catch(Exception e) {
				ErrorLogger.createErrorLog(e);
                throw e;
			}
		}
    }
}
