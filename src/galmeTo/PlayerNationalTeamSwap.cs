/*
 * Lets the user pick a second player and exchange national team places with the player this page
 * was opened for. load clears the done flag and calls updateNationalTeamSwapInfo, which rebuilds
 * the page elements, decides whether the pair can be swapped and shows a coloured note. The
 * change-player button opens a player search, looks up the chosen player by memory address and
 * runs the same update again. save performs the swap at most once per load, and only when the last
 * update marked it valid. It writes to txtNotes and grpNotes, so load must have run first.
 */
using System;
using System.Text;
using MonoMac.AppKit;
using MonoMac.WebKit;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;

namespace galmeTo 
{
	class PlayerNationalTeamSwap : FMRTEController
	{
		/// <summary>
		/// The player this page was opened for, set once in the constructor.
		/// </summary>
		private Player currentP = null;
		
		// the other player, chosen by the user, to swap national team places with
        private Player otherP = null;

		// this class has a listener of save game button click event. when the user decides to save the whole game
		public SaveGameButtonClickListener saveGameListener = new SaveGameButtonClickListener();
		
		/// <summary>
		/// Only updateNationalTeamSwapInfo sets this. While it is false, save returns without
		/// changing anything.
		/// </summary>
		private bool nationalSwapIsValid = false;
		/// <summary>
		/// load resets this. After one save it stays true, so later save calls cannot run the swap
		/// again and undo it before the next load.
		/// </summary>
		private bool swapped = false; // it says if the swap was performed
		
		
		#region UI elements
		/// <summary>
		/// These stay null until the first load. Each update cleans them and creates them again
		/// against the current iframe.
		/// </summary>
		private HTMLElement grpNotes = null;
		private HTMLLabel txtNotes = null;
		private HTMLLabel pNationalSwap_PlayerNameA = null;
		private HTMLLabel pNationalSwap_PlayerNameB = null;
		private HTMLLabel pNationalSwap_PlayerClubA = null;
		private HTMLLabel pNationalSwap_PlayerClubB = null;
		private HTMLButton btnNatioanlSwapChangePlayer = null;
	
		
		/// <summary>
		/// These are used as the notes background: green for a valid swap, red for a blocked swap
		/// and yellow for a valid swap that carries a warning.
		/// </summary>
		private string green = StringResolver.ResolveString(982769799);
	    private string red = StringResolver.ResolveString(982769830);
	   	private string yellow = StringResolver.ResolveString(982769861);
		#endregion
		
		
		/// <summary>
		/// The base receives the player's memory address as a string id. No page element is built
		/// here, and errors are logged and shown instead of thrown.
		/// </summary>
		internal PlayerNationalTeamSwap(Player p, DomHtmlDocument parentIFrame, WebScriptObject s, ITopBarLinks topBarLinks) :base (string.Empty + p.MemoryAddress, s, topBarLinks)
        {
			try
            {
				iframe = parentIFrame;
				currentP = p;	
			}
			catch (Exception e)
            {
				ErrorLogger.createErrorLog(e);
				MessageBox.Show(StringResolver.ResolveString(982769892) + e.Message);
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
				MessageBox.Show(StringResolver.ResolveString(982769892) + e.Message);
			}
		}
		
		/// <summary>
		/// Clearing swapped before the rebuild lets one new swap be saved for the current pair.
		/// </summary>
		public override void load()
        {
			try
            {
				swapped = false;
				updateNationalTeamSwapInfo();
			}
			catch (Exception e)
            {
				ErrorLogger.createErrorLog(e);
				MessageBox.Show(StringResolver.ResolveString(982769931) + e.Message);
			}
		}


        public override void save()
        {
            try
            {
                if (!swapped)
                {
                    // Without a validated second player this returns silently. This also keeps
                    // otherP from being read while it is null.
                    if (!nationalSwapIsValid) return;
                    // Both teams are read before either assignment, so the second assignment does
                    // not read a value that was already overwritten.
                    Team teamA = currentP.NationalTeam;
                    Team teamB = otherP.NationalTeam;
                    otherP.NationalTeam = teamA;
                    currentP.NationalTeam = teamB;
                    // SwapPlayer is called only on a team that exists. For example, if currentP is
                    // in team X and otherP has none, currentP gets null, otherP gets X, and only
                    // X.SwapPlayer(currentP, otherP) runs.
                    if (teamA != null)
                    {
                        teamA.SwapPlayer(currentP, otherP);
                    }
                    if (teamB != null)
                    {
                        teamB.SwapPlayer(otherP, currentP);
                    }
                    swapped = true;
                    txtNotes.Text = StringResolver.ResolveString(982769976);
                    grpNotes.Background = green;
					MainWindowController.getInstance().setSpanText(StringResolver.ResolveString(982726122), StringResolver.ResolveString(982770020));
                }
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                // Unlike the constructor, save logs the error and then rethrows it, so the caller
                // sees the failure.
                throw e;
            }
        }
		
		private void updateNationalTeamSwapInfo()
        {
			try
            {
				// Old elements are cleaned before new ones are made. Each player pick calls this
				// method again, so cleaning keeps earlier copies from staying in use.
				cleanGUIElement(grpNotes);
				cleanGUIElement(txtNotes);
				cleanGUIElement(pNationalSwap_PlayerNameA);
				cleanGUIElement(pNationalSwap_PlayerClubA);
				cleanGUIElement(pNationalSwap_PlayerNameB);
				cleanGUIElement(pNationalSwap_PlayerClubB);
				cleanGUIElement(btnNatioanlSwapChangePlayer);
				
				grpNotes = new HTMLElement(iframe, StringResolver.ResolveString(982770068));
				txtNotes = new HTMLLabel(iframe, StringResolver.ResolveString(982770083));
                pNationalSwap_PlayerNameA = new HTMLLabel(iframe, StringResolver.ResolveString(982770098));
                pNationalSwap_PlayerClubA = new HTMLLabel(iframe, StringResolver.ResolveString(982770130));
                pNationalSwap_PlayerNameB = new HTMLLabel(iframe, StringResolver.ResolveString(982770162));
                pNationalSwap_PlayerClubB = new HTMLLabel(iframe, StringResolver.ResolveString(982770194));
				btnNatioanlSwapChangePlayer = new HTMLButton(iframe, StringResolver.ResolveString(982770226));
				// The click handler is attached to the new button instance on every rebuild.
				btnNatioanlSwapChangePlayer.OnButtonClicked_Changed += new EventHandler(btnSwapChangePlayer_Clicked);
				
				// This starts invalid. Only the three branches below, for at least one player
				// having a national team, set it to true.
				nationalSwapIsValid = false;
				
				grpNotes.Background = null;
				StringBuilder sb = new StringBuilder();
                pNationalSwap_PlayerNameA.Text = AppWindows.mainFrm.getString(StringResolver.ResolveString(982770260));
                pNationalSwap_PlayerNameB.Content = string.Empty;
                grpNotes.Background = null;
                if (currentP != null)
                {
                    if (currentP.NationalTeam != null)
                    {
                        pNationalSwap_PlayerNameA.Content = currentP.DisplayedName;
                        pNationalSwap_PlayerClubA.Content = currentP.NationalTeam.ToString();
                    }
                    else
                    {
                        pNationalSwap_PlayerClubA.Content = StringResolver.ResolveString(982770303);
                    }
                }
                // The pair is judged only once a second player has been chosen. Otherwise the else
                // branch shows a red note and validity stays false.
                if (currentP != null && otherP != null)
                {
                    pNationalSwap_PlayerNameB.Text = otherP.DisplayedName;
                    if (otherP.NationalTeam != null)
                    {
                        pNationalSwap_PlayerClubB.Text = otherP.NationalTeam.ToString();
                    }
                    else
                    {
                        pNationalSwap_PlayerClubB.Text = StringResolver.ResolveString(982770303);
                    }
					// There are four cases, based on which of the two players has a national team.
					// In the first three, at least one team exists and the swap is valid. In the
					// last, neither has a team, so there is nothing to swap: the note turns red
					// and the swap is invalid.
					if (currentP.NationalTeam != null && otherP.NationalTeam != null)
                    {
                        sb.AppendLine(StringResolver.ResolveString(982735887) + currentP.DisplayedName + StringResolver.ResolveString(982770314) + otherP.NationalTeam.ToString() + StringResolver.ResolveString(982770341) 
						              + otherP.DisplayedName + StringResolver.ResolveString(982770314) + currentP.NationalTeam.ToString() + StringResolver.ResolveString(982735887));
                        nationalSwapIsValid = true;
                    }
                    else if (currentP.NationalTeam != null && otherP.NationalTeam == null)
                    {
                        sb.AppendLine(StringResolver.ResolveString(982735887) + currentP.DisplayedName + StringResolver.ResolveString(982770370) + otherP.DisplayedName + StringResolver.ResolveString(982770314) + currentP.NationalTeam.ToString() + StringResolver.ResolveString(982735887));
                        nationalSwapIsValid = true;
                    }
                    else if (currentP.NationalTeam == null && otherP.NationalTeam != null)
                    {
                        sb.AppendLine(StringResolver.ResolveString(982735887) + currentP.DisplayedName + StringResolver.ResolveString(982770314) + otherP.NationalTeam.ToString() + StringResolver.ResolveString(982770341) + otherP.DisplayedName + StringResolver.ResolveString(982770414));
                        nationalSwapIsValid = true;
                    }
                    else if (currentP.NationalTeam == null && otherP.NationalTeam == null)
                    {
                        sb.AppendLine(StringResolver.ResolveString(982770452));
                        grpNotes.Background = red;
                        nationalSwapIsValid = false;
                    }

                    // This check overrides the four cases above. For example, if both players are
                    // in team X, the first branch sets the swap valid, and then this clears the
                    // message, turns the note red and sets it invalid.
                    if (currentP.NationalTeam != null && otherP.NationalTeam == currentP.NationalTeam)
                    {
                        sb.Clear();
                        sb.AppendLine(StringResolver.ResolveString(982770544));
                        grpNotes.Background = red;
                        nationalSwapIsValid = false;
                    }

                    // A difference in Nation does not block the swap. It appends a warning and
                    // shows yellow instead of green.
                    if (nationalSwapIsValid && currentP.Nation != otherP.Nation)
                    {
                        sb.AppendLine(StringResolver.ResolveString(982770593));
                        grpNotes.Background = yellow;

                    }
                    else if (nationalSwapIsValid)
                    {
                        grpNotes.Background = green;
                    }


                }
                else
                {
                    sb.AppendLine(StringResolver.ResolveString(982770776));
                    grpNotes.Background = red;
                }
                // The lines collected in sb are written to the notes label as HTML.
                txtNotes.Html = sb.ToString();
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                throw e;
            }
		}

        /// <summary>
        /// The search dialog is limited to players, and it must return an int memory address. The
        /// matching player from DataLoader.Players becomes otherP, and a match triggers a full
        /// refresh of the page and of the swap validity.
        /// </summary>
        private void btnSwapChangePlayer_Clicked(object sender, EventArgs e)
        {
            try
            {
                Window_SearchNamesController srch = new Window_SearchNamesController();
                srch.searchType = Window_SearchNamesController.SearchType.Players;
                srch.lblTitle = AppWindows.mainFrm.getString(StringResolver.ResolveString(982777388));
                srch.LabelInfo = AppWindows.mainFrm.getString(StringResolver.ResolveString(982777440));
                if (srch.ShowDialog() && srch.returnObj is int)
                {
                    otherP = DataLoader.Players.Find(p => p.MemoryAddress == (int)srch.returnObj);
                    if (otherP != null)
                    {
                        updateNationalTeamSwapInfo();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.createErrorLog(ex);
                MessageBox.Show(StringResolver.ResolveString(982777542) + ex.Message);
            }
        }
	}
}
