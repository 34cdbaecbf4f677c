using System;
using System.Collections.Generic;
using System.Linq;
using FMRTE_Core.Managers;
using ZalsaTia;
using ZalsaTia.GameObjects;
using FMRTE_MacOS;
using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.WebKit;

namespace galmeTo
{
	/// <summary>
	/// Controller for the staff swap screen. Person A is fixed when the controller is created;
	/// person B is chosen through a search dialog. Which contracts get exchanged is worked out in
	/// checkCompatibility, checked in validateSwap, and applied in save.
	/// </summary>
	class StaffSwapController : FMRTEController
	{

		List<string> defaultSaveIgnoreItems = new List<string>();
		Staff currentS = null;
		StaffSwapper staffSwap = null;
		bool valid = false;
		bool swapped = false;
		public SaveGameButtonClickListener saveGameListener = new SaveGameButtonClickListener();
		#region Controls
		HTMLElement grpNotes = null;
		HTMLLabel txtNotes = null;
		HTMLLabel txtPersonNameA = null;
		HTMLLabel txtPersonNameB = null;
		HTMLLabel txtNationalTeamA = null;
		HTMLLabel txtNationalTeamB = null;
		HTMLLabel txtNationalTeamRoleA = null;
		HTMLLabel txtNationalTeamRoleB = null;
		HTMLLabel txtClubNameA = null;
		HTMLLabel txtClubNameB = null;
		HTMLLabel txtClubRoleA = null;
		HTMLLabel txtClubRoleB = null;
		HTMLElement grpClubA = null;
		HTMLElement grpClubB = null;
		HTMLElement grpNationalTeamA = null;
		HTMLElement grpNationalTeamB = null;
		HTMLCheckBox chkSwapClub = null;
		HTMLCheckBox chkSwapNation = null;
		HTMLButton btnSwapChangePlayer = null;
		#endregion

		/// <summary>
		/// Colours are six-digit hex strings without a leading '#', as expected by the Background
		/// setters.
		/// </summary>
		string green = "007736";
		string red = "ED1C25";
		string yellow = "FCEB1D";

		string InvalidSwapOptions = "Invalid swap options";
		string StaffSwapSaveMessage = "Staff were successfully swapped";
		string MissingStaffMember = "Missing staff member";
		string GamersCanOnlyBeManagers = "Gamers can only be Managers.";
		string StaffWithSameJob = "Staff members have the same job.";
		string OnlyBeNationalManagers = "Only Managers can be national managers.";

		internal StaffSwapController(Staff stff, DomHtmlDocument parentIFrame, WebScriptObject s, ITopBarLinks topBarLinks)
			: base(string.Empty + stff.MemoryAddress, s, topBarLinks)
		{
			try
			{
				this.iframe = parentIFrame;
				this.currentS = stff;
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				FMRTE_MacOS.MessageBox.Show("Couldn't initialize the subclass:\n" + ex.Message);
			}
		}

		public void Dispose()
		{
			try
			{
				this.cleanGUIElements();
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				FMRTE_MacOS.MessageBox.Show("Couldn't initialize the subclass:\n" + ex.Message);
			}
		}

		public override void save()
		{
			try
			{
				if (!valid)
				{
					throw new Exception(AppWindows.mainFrm.getString("staffSwapInvalid", InvalidSwapOptions));
				}
				if (!swapped)
				{
					// The swapped flag is set before SwapStaffContracts runs. If that call returns
					// false or throws, later saves do nothing until a new second person is picked
					// or load runs again.
					if (staffSwap.GetFirstStaff() != null && staffSwap.GetSecondStaff() != null)
					{
						swapped = true;
						// The two contract kinds are those left by the last
						// checkCompatibility/validateSwap pass. Save can only get here with valid
						// set to true, and only validateSwap sets it to true.
						if (staffSwap.SwapStaffContracts(staffSwap.GetFirstStaff(), staffSwap.GetSecondStaff(), staffSwap.GetFirstContractKind(), staffSwap.GetSecondContractKind()))
						{
							txtNotes.Text = AppWindows.mainFrm.getString("staffSwapOK", StaffSwapSaveMessage);
							grpClubA.Background = green;
							grpClubB.Background = green;
							grpNationalTeamA.Background = green;
							grpNationalTeamB.Background = green;
						}
						// Both panels are refreshed whether or not the swap reported success, so
						// they show what the staff objects now hold.
						updatePersonInfo_A();
						updatePersonInfo_B();
						MainWindowController.getInstance().setSpanText("btnSaveGame", AppWindows.mainFrm.getString("staffSwapOK", StaffSwapSaveMessage));
					}
					else
					{
						throw new Exception(AppWindows.mainFrm.getString("staffSwapMissingStaff", MissingStaffMember));
					}
				}
			}
			catch (Exception ex)
			{
				string message = string.Empty;
				if (ex is SwapException)
				{
					// An error type not listed here leaves the message empty, so only the newline
					// and the "Code: …" line are shown.
					switch (((SwapException)ex).ExceptionType)
					{
						case SwapErrorType.gamersCanOnlyBeManagers: message = AppWindows.mainFrm.getString("staffSwapErrorGamer", GamersCanOnlyBeManagers); break;
						case SwapErrorType.onlyManagersCanBeNationalManagers: message = AppWindows.mainFrm.getString("staffSwapErrorNationalManager", OnlyBeNationalManagers); break;
						case SwapErrorType.sameJobError: message = AppWindows.mainFrm.getString("staffSwapErrorSameJob", StaffWithSameJob); break;
					}
					message = message + System.Environment.NewLine + "Code: " + ((SwapException)ex).Code + ".";
				}
				else
				{
					message = ex.Message;
					// Only exceptions other than SwapException are written to the error log;
					// SwapException is treated as an expected rule violation.
					ErrorLogger.createErrorLog(ex);
				}
				grpClubA.Background = red;
				grpClubB.Background = red;
				grpNationalTeamA.Background = red;
				grpNationalTeamB.Background = red;
				txtNotes.Text = message;
				txtNotes.Visibility = Visibility.Visible;
				FMRTE_MacOS.MessageBox.Show(message, "Error");
			}
		}

		public override void load()
		{
			try
			{
				// The element wrappers must exist before anything below uses them, because every
				// control field starts out null.
				this.initGUIElements();

				// A fresh load is invalid until validateSwap runs, so save refuses to act before a
				// second person is chosen and checked.
				valid = false;
				txtNotes.Text = string.Empty;
				grpNotes.Visibility = Visibility.Collapsed;
				grpClubB.Visibility = Visibility.Collapsed;
				chkSwapClub.Visibility = Visibility.Collapsed;
				chkSwapNation.Visibility = Visibility.Collapsed;
				grpNationalTeamB.Visibility = Visibility.Collapsed;

				staffSwap = new StaffSwapper();
				swapped = false;
				staffSwap.SetFirstStaff(currentS);
				updatePersonInfo_A();
				if (staffSwap.GetSecondStaff() == null)
				{
					txtPersonNameB.Content = string.Empty;
				}
				else
				{
					updatePersonInfo_B();
					checkCompatibility();
				}

			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				throw ex;
			}
		}

		public void save(string changedData)
		{
			try
			{
				MainWindowController.getInstance().setSpanText("btnSaveGame", "Staff swapped. Go back to the editor.");
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				throw ex;
			}
		}

		private void cleanGUIElements()
		{
			try
			{

				cleanGUIElement(txtPersonNameA);
				cleanGUIElement(txtPersonNameB);
				cleanGUIElement(grpNationalTeamA);
				cleanGUIElement(grpNationalTeamB);
				cleanGUIElement(txtNationalTeamA);
				cleanGUIElement(txtNationalTeamB);
				cleanGUIElement(txtNationalTeamRoleA);
				cleanGUIElement(txtNationalTeamRoleB);
				cleanGUIElement(grpClubA);
				cleanGUIElement(grpClubB);
				cleanGUIElement(txtClubNameA);
				cleanGUIElement(txtClubNameB);
				cleanGUIElement(txtClubRoleA);
				cleanGUIElement(txtClubRoleB);
				cleanGUIElement(chkSwapNation);
				cleanGUIElement(chkSwapClub);
				cleanGUIElement(btnSwapChangePlayer);
				cleanGUIElement(grpNotes);
				cleanGUIElement(txtNotes);
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				FMRTE_MacOS.MessageBox.Show(ex.Message, "Error");
			}
		}

		private void initGUIElements()
		{
			try
			{
				// Existing wrappers are passed to cleanGUIElement before new ones are bound, so a
				// repeated load does not simply drop them. The handlers below are attached to the
				// new wrappers only.
				this.cleanGUIElements();

				txtPersonNameA = new HTMLLabel(this.iframe, "txtStaffSwapPersonNameA");
				txtPersonNameB = new HTMLLabel(this.iframe, "txtStaffSwapPersonNameB");
				grpNationalTeamA = new HTMLElement(this.iframe, "grpStaffSwapNationalTeamA");
				grpNationalTeamB = new HTMLElement(this.iframe, "grpStaffSwapNationalTeamB");
				txtNationalTeamA = new HTMLLabel(this.iframe, "txtStaffSwapNationalTeamNameA");
				txtNationalTeamB = new HTMLLabel(this.iframe, "txtStaffSwapNationalTeamNameB");
				txtNationalTeamRoleA = new HTMLLabel(this.iframe, "txtStaffSwapNationalTeamRoleA");
				txtNationalTeamRoleB = new HTMLLabel(this.iframe, "txtStaffSwapNationalTeamRoleB");
				grpClubA = new HTMLElement(this.iframe, "grpStaffSwapClubDetailsA");
				grpClubB = new HTMLElement(this.iframe, "grpStaffSwapClubDetailsB");
				txtClubNameA = new HTMLLabel(this.iframe, "txtStaffSwapClubNameA");
				txtClubNameB = new HTMLLabel(this.iframe, "txtStaffSwapClubNameB");
				txtClubRoleA = new HTMLLabel(this.iframe, "txtStaffSwapClubRoleA");
				txtClubRoleB = new HTMLLabel(this.iframe, "txtStaffSwapClubRoleB");
				chkSwapNation = new HTMLCheckBox(this.iframe, "chkStaffSwapSwapNation");
				chkSwapClub = new HTMLCheckBox(this.iframe, "chkStaffSwapSwapClub");
				btnSwapChangePlayer = new HTMLButton(this.iframe, "btnChangeStaffB");

				chkSwapNation.OnButtonClicked_Changed += (object sender, EventArgs e) => { chkItem_Changed(); };
				chkSwapClub.OnButtonClicked_Changed += (object sender, EventArgs e) => { chkItem_Changed(); };
				btnSwapChangePlayer.OnButtonClicked_Changed += (object sender, EventArgs e) => { this.btnChangeStaffB_Click(); };

				grpNotes = new HTMLElement(this.iframe, "grpStaffSwapNotes");
				txtNotes = new HTMLLabel(this.iframe, "txtStaffSwapNotes");
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				FMRTE_MacOS.MessageBox.Show(ex.Message, "Error");
			}
		}

		private void updatePersonInfo_A()
		{
			// This clears the backgrounds of all four groups, for B as well as A, so any colour
			// set before a call to this method does not survive it. Visibility is reset only for
			// A's groups; B's are handled in updatePersonInfo_B.
			grpNationalTeamA.Background = null;
			grpNationalTeamB.Background = null;
			grpClubA.Background = null;
			grpClubB.Background = null;
			grpClubA.Visibility = Visibility.Collapsed;
			grpNationalTeamA.Visibility = Visibility.Collapsed;
			if (staffSwap.GetFirstStaff() != null)
			{
				txtPersonNameA.Content = staffSwap.GetFirstStaff().DisplayedName;
				if (staffSwap.GetFirstStaff().HasNationalTeamContract)
				{
					txtNationalTeamA.Content = staffSwap.GetFirstStaff().NationalTeam.Club.Name;
					txtNationalTeamRoleA.Content = staffSwap.GetFirstStaff().NationalTeamJob;
					grpNationalTeamA.Visibility = Visibility.Visible;
				}
				if (staffSwap.GetFirstStaff().HasContract)
				{
					txtClubNameA.Content = staffSwap.GetFirstStaff().Contract.Club.Name;
					txtClubRoleA.Content = staffSwap.GetFirstStaff().ContractJob;
					grpClubA.Visibility = Visibility.Visible;
				}
			}
		}

		private void updatePersonInfo_B()
		{
			grpNationalTeamB.Visibility = Visibility.Collapsed;
			grpClubB.Visibility = Visibility.Collapsed;
			txtPersonNameB.Content = string.Empty;
			if (staffSwap.GetSecondStaff() != null)
			{
				txtPersonNameB.Content = staffSwap.GetSecondStaff().DisplayedName;
				if (staffSwap.GetSecondStaff().HasNationalTeamContract)
				{
					txtNationalTeamB.Content = staffSwap.GetSecondStaff().NationalTeam.Club.Name;
					txtNationalTeamRoleB.Content = staffSwap.GetSecondStaff().NationalTeamJob;
					grpNationalTeamB.Visibility = Visibility.Visible;
				}
				if (staffSwap.GetSecondStaff().HasContract)
				{
					txtClubNameB.Content = staffSwap.GetSecondStaff().Contract.Club.Name;
					txtClubRoleB.Content = staffSwap.GetSecondStaff().ContractJob;
					grpClubB.Visibility = Visibility.Visible;
				}
			}
		}

		private void checkCompatibility()
		{
			// Both kinds are reset to none first, so a pairing chosen on an earlier pass never
			// carries over when the selection or checkboxes change.
			staffSwap.SetFirstContractKind(ContractKind.none);
			staffSwap.SetSecondContractKind(ContractKind.none);
			grpNotes.Visibility = Visibility.Collapsed;
			chkSwapClub.Visibility = Visibility.Collapsed;
			chkSwapNation.Visibility = Visibility.Collapsed;
			if (staffSwap.GetFirstStaff() != null && staffSwap.GetSecondStaff() != null)
			{
				// Picking the same person as A is detected by memory address. B is cleared and
				// validateSwap is not reached on this path.
				if (staffSwap.GetFirstStaff().MemoryAddress == staffSwap.GetSecondStaff().MemoryAddress)
				{
					staffSwap.SetSecondStaff(null);
					updatePersonInfo_B();
					txtNotes.Text = AppWindows.mainFrm.getString("sameStaffSwap");
					grpNotes.Visibility = Visibility.Visible;
				}
				else
				{
					grpNationalTeamA.Background = null;
					grpNationalTeamB.Background = null;
					grpClubA.Background = null;
					grpClubB.Background = null;
					List<Contract> existingContractsA = staffSwap.GetFirstStaff().Contracts;
					List<Contract> existingContractsB = staffSwap.GetSecondStaff().Contracts;
					// Equal, non-null contract counts give a swap. Any other case (yellow below)
					// gives either a one-way substitution or a same-kind swap.
					if (existingContractsA != null && existingContractsB != null && existingContractsA.Count == existingContractsB.Count)
					{
						// With more than one contract on each side, the checkboxes pick the scope:
						// club only gives club/club, nation only gives nt/nt, and both give
						// all/all. Neither checked leaves both kinds at none.
						if (existingContractsA.Count > 1)
						{
							chkSwapClub.Visibility = Visibility.Visible;
							chkSwapNation.Visibility = Visibility.Visible;
							if (chkSwapClub.IsChecked.Value && !chkSwapNation.IsChecked.Value)
							{
								grpClubA.Background = green;
								grpClubB.Background = green;
								staffSwap.SetFirstContractKind(ContractKind.club);
								staffSwap.SetSecondContractKind(ContractKind.club);
								txtNotes.Text = "Okay. "
											  + staffSwap.GetFirstStaff().DisplayedName + "'s " + staffSwap.GetFirstStaff().ContractJob + " roles will be swapped for " + staffSwap.GetFirstStaff().Contract.Club.Name + " (" + staffSwap.GetSecondStaff().DisplayedName + "'s " + staffSwap.GetSecondStaff().ContractJob + " roles for " + staffSwap.GetSecondStaff().Contract.Club.Name + ").";
							}
							else if (chkSwapNation.IsChecked.Value && !chkSwapClub.IsChecked.Value)
							{
								grpNationalTeamA.Background = green;
								grpNationalTeamB.Background = green;
								staffSwap.SetFirstContractKind(ContractKind.nt);
								staffSwap.SetSecondContractKind(ContractKind.nt);
								txtNotes.Text = "Okay. "
											  + staffSwap.GetFirstStaff().DisplayedName + "'s " + staffSwap.GetFirstStaff().NationalTeamJob + " roles will be swapped for " + staffSwap.GetFirstStaff().NationalTeamContract.Club.Name + " (" + staffSwap.GetSecondStaff().DisplayedName + "'s " + staffSwap.GetSecondStaff().NationalTeamJob + " roles for " + staffSwap.GetSecondStaff().NationalTeamContract.Club.Name + ").";
							}
							else if (chkSwapNation.IsChecked.Value && chkSwapClub.IsChecked.Value)
							{
								grpClubA.Background = green;
								grpClubB.Background = green;
								grpNationalTeamA.Background = green;
								grpNationalTeamB.Background = green;
								staffSwap.SetFirstContractKind(ContractKind.all);
								staffSwap.SetSecondContractKind(ContractKind.all);
								txtNotes.Text = "Okay. "
											  + staffSwap.GetFirstStaff().DisplayedName + "'s roles will be swapped for " + staffSwap.GetSecondStaff().DisplayedName + "'s roles.";
							}
							else
							{
								grpClubA.Background = red;
								grpClubB.Background = red;
								grpNationalTeamA.Background = red;
								grpNationalTeamB.Background = red;
								txtNotes.Text = AppWindows.mainFrm.getString("staffOneComboSelected");
							}
						}
						else if (existingContractsA.Count == 1)
						{
							grpNationalTeamA.Background = green;
							grpNationalTeamB.Background = green;
							grpClubA.Background = green;
							grpClubB.Background = green;

							// Whatever the kinds, club holds A's organisation name and
							// NationalClub holds B's. job and secondJob follow the same A/B split.
							string job = string.Empty;
							string club = string.Empty;
							string secondJob = string.Empty;
							string NationalClub = string.Empty;

							if (staffSwap.GetFirstStaff().HasContract && staffSwap.GetSecondStaff().HasNationalTeamContract)
							{
								staffSwap.SetFirstContractKind(ContractKind.club);
								staffSwap.SetSecondContractKind(ContractKind.nt);
								club = staffSwap.GetFirstStaff().Contract.Club.Name;
								NationalClub = staffSwap.GetSecondStaff().NationalTeamContract.Club.Name;
								job = staffSwap.GetFirstStaff().ContractJob;
								secondJob = staffSwap.GetSecondStaff().NationalTeamJob;
							}
							else if (staffSwap.GetSecondStaff().HasContract && staffSwap.GetFirstStaff().HasNationalTeamContract)
							{
								staffSwap.SetFirstContractKind(ContractKind.nt);
								staffSwap.SetSecondContractKind(ContractKind.club);
								club = staffSwap.GetFirstStaff().NationalTeamContract.Club.Name;
								NationalClub = staffSwap.GetSecondStaff().Contract.Club.Name;
								job = staffSwap.GetFirstStaff().NationalTeamJob;
								secondJob = staffSwap.GetSecondStaff().ContractJob;
							}
							else if (staffSwap.GetSecondStaff().HasContract && staffSwap.GetFirstStaff().HasContract)
							{
								staffSwap.SetFirstContractKind(ContractKind.club);
								staffSwap.SetSecondContractKind(ContractKind.club);
								club = staffSwap.GetFirstStaff().Contract.Club.Name;
								NationalClub = staffSwap.GetSecondStaff().Contract.Club.Name;
								job = staffSwap.GetFirstStaff().ContractJob;
								secondJob = staffSwap.GetSecondStaff().ContractJob;
							}
							else if (staffSwap.GetSecondStaff().HasNationalTeamContract && staffSwap.GetFirstStaff().HasNationalTeamContract)
							{
								staffSwap.SetFirstContractKind(ContractKind.nt);
								staffSwap.SetSecondContractKind(ContractKind.nt);
								club = staffSwap.GetFirstStaff().NationalTeamContract.Club.Name;
								NationalClub = staffSwap.GetSecondStaff().NationalTeamContract.Club.Name;
								job = staffSwap.GetFirstStaff().NationalTeamJob;
								secondJob = staffSwap.GetSecondStaff().NationalTeamJob;
							}
							txtNotes.Text = "Okay. "
										  + staffSwap.GetFirstStaff().DisplayedName + "'s " + job + " roles will be swapped for " + club + " (" + staffSwap.GetSecondStaff().DisplayedName + "'s " + secondJob + " roles for " + NationalClub + ").";
						}
					}
					else
					{
						grpNationalTeamA.Background = yellow;
						grpNationalTeamB.Background = yellow;
						grpClubA.Background = yellow;
						grpClubB.Background = yellow;
						// One side has no contracts. That side gets kind none and the other gets
						// all, so the empty person takes over the roles while the other keeps
						// them.
						if (existingContractsA.Count == 0 && existingContractsB.Count > 1)
						{
							staffSwap.SetFirstContractKind(ContractKind.none);
							staffSwap.SetSecondContractKind(ContractKind.all);
							txtNotes.Text = "Okay. "
										  + staffSwap.GetFirstStaff().DisplayedName + " will substitute " + staffSwap.GetSecondStaff().DisplayedName + " in the club/national roles" + System.Environment.NewLine
										  + "but " + staffSwap.GetSecondStaff().DisplayedName + " will keep theirs as well.";
						}
						else if (existingContractsB.Count == 0 && existingContractsA.Count > 1)
						{
							staffSwap.SetFirstContractKind(ContractKind.all);
							staffSwap.SetSecondContractKind(ContractKind.none);
							txtNotes.Text = "Okay. "
										  + staffSwap.GetSecondStaff().DisplayedName + " will substitute " + staffSwap.GetFirstStaff().DisplayedName + " in the club/national roles" + System.Environment.NewLine
										  + "but " + staffSwap.GetFirstStaff().DisplayedName + " will keep theirs as well.";
						}
						else if (existingContractsA.Count == 0 && existingContractsB.Count == 1)
						{
							staffSwap.SetFirstContractKind(ContractKind.none);
							staffSwap.SetSecondContractKind(ContractKind.all);
							// For a single contract, the national-team job and name are used only
							// when there is no club contract.
							string job = !staffSwap.GetSecondStaff().HasContract ? staffSwap.GetSecondStaff().NationalTeamJob : staffSwap.GetSecondStaff().ContractJob;
							string club = !staffSwap.GetSecondStaff().HasContract ? staffSwap.GetSecondStaff().NationalTeamContract.Club.Name : staffSwap.GetSecondStaff().Contract.Club.Name;
							txtNotes.Text = "Okay. "
										  + staffSwap.GetFirstStaff().DisplayedName + " will substitute " + staffSwap.GetSecondStaff().DisplayedName + " as " + job + " at " + club
										  + "but " + staffSwap.GetSecondStaff().DisplayedName + " will keep other positions as well.";
						}
						else if (existingContractsB.Count == 0 && existingContractsA.Count == 1)
						{
							staffSwap.SetFirstContractKind(ContractKind.all);
							staffSwap.SetSecondContractKind(ContractKind.none);
							string job = !staffSwap.GetFirstStaff().HasContract ? staffSwap.GetFirstStaff().NationalTeamJob : staffSwap.GetFirstStaff().ContractJob;
							string club = !staffSwap.GetFirstStaff().HasContract ? staffSwap.GetFirstStaff().NationalTeamContract.Club.Name : staffSwap.GetFirstStaff().Contract.Club.Name;
							txtNotes.Text = "Okay. "
										  + staffSwap.GetSecondStaff().DisplayedName + " will substitute " + staffSwap.GetFirstStaff().DisplayedName + " as " + job + " at " + club
										  + "but " + staffSwap.GetFirstStaff().DisplayedName + " will keep other positions as well.";
						}
						else if (staffSwap.GetSecondStaff().HasContract && staffSwap.GetFirstStaff().HasContract)
						{
							staffSwap.SetFirstContractKind(ContractKind.club);
							staffSwap.SetSecondContractKind(ContractKind.club);
							txtNotes.Text = "Okay. "
										  + staffSwap.GetFirstStaff().DisplayedName + "'s " + staffSwap.GetFirstStaff().ContractJob + " roles will be swapped for " + staffSwap.GetFirstStaff().Contract.Club.Name + " (" + staffSwap.GetSecondStaff().DisplayedName + "'s " + staffSwap.GetSecondStaff().ContractJob + " roles for " + staffSwap.GetSecondStaff().Contract.Club.Name;
						}
						else if (staffSwap.GetSecondStaff().HasNationalTeamContract && staffSwap.GetFirstStaff().HasNationalTeamContract)
						{
							staffSwap.SetFirstContractKind(ContractKind.nt);
							staffSwap.SetSecondContractKind(ContractKind.nt);
							txtNotes.Text = "Okay. "
										  + staffSwap.GetFirstStaff().DisplayedName + "'s " + staffSwap.GetFirstStaff().NationalTeamJob + " roles will be swapped for " + staffSwap.GetFirstStaff().NationalTeamContract.Club.Name + " (" + staffSwap.GetSecondStaff().DisplayedName + "'s " + staffSwap.GetSecondStaff().NationalTeamJob + " roles for " + staffSwap.GetSecondStaff().NationalTeamContract.Club.Name;
						}
					}
					// Runs on every path except the same-person one. It can overwrite the note
					// text and the colours set above.
					validateSwap();
				}
			}
		}

		/// <summary>
		/// Sets valid and colours the groups from the chosen contract kinds. For the four
		/// single-kind pairings, the two job strings being compared must be equal or the swap is
		/// marked invalid. Pairings involving all, and none with all, pass without a job check.
		/// </summary>
		private void validateSwap()
		{
			this.valid = true;
			if (staffSwap.GetFirstContractKind() == ContractKind.club && staffSwap.GetSecondContractKind() == ContractKind.club)
			{
				// Only the groups that take part in the pairing keep their colour; the others are
				// cleared.
				grpNationalTeamA.Background = null;
				grpNationalTeamB.Background = null;
				if (staffSwap.GetFirstStaff().ContractJob != staffSwap.GetSecondStaff().ContractJob)
				{
					txtNotes.Text = AppWindows.mainFrm.getString("staffSwapErrorSameJob");
					grpClubA.Background = this.red;
					grpClubB.Background = this.red;
					this.valid = false;
				}
			}
			else if (staffSwap.GetFirstContractKind() == ContractKind.nt && staffSwap.GetSecondContractKind() == ContractKind.nt)
			{
				grpClubA.Background = null;
				grpClubB.Background = null;
				if (staffSwap.GetFirstStaff().NationalTeamJob != staffSwap.GetSecondStaff().NationalTeamJob)
				{
					txtNotes.Text = AppWindows.mainFrm.getString("staffSwapErrorSameJob");
					grpNationalTeamA.Background = this.red;
					grpNationalTeamB.Background = this.red;
					this.valid = false;
				}
			}
			else if (staffSwap.GetFirstContractKind() == ContractKind.club && staffSwap.GetSecondContractKind() == ContractKind.nt)
			{
				grpNationalTeamA.Background = null;
				grpClubB.Background = null;
				if (staffSwap.GetFirstStaff().ContractJob != staffSwap.GetSecondStaff().NationalTeamJob)
				{
					txtNotes.Text = AppWindows.mainFrm.getString("staffSwapErrorSameJob");
					grpClubA.Background = this.red;
					grpNationalTeamB.Background = this.red;
					this.valid = false;
				}
			}
			else if (staffSwap.GetFirstContractKind() == ContractKind.nt && staffSwap.GetSecondContractKind() == ContractKind.club)
			{
				grpNationalTeamB.Background = null;
				grpClubA.Background = null;
				// Here A gives the national job and B gives the club job, so the comparison is
				// mirrored from the club/nt case above.
				if (staffSwap.GetSecondStaff().ContractJob != staffSwap.GetFirstStaff().NationalTeamJob)
				{
					txtNotes.Text = AppWindows.mainFrm.getString("staffSwapErrorSameJob");
					grpClubB.Background = this.red;
					grpNationalTeamA.Background = this.red;
					this.valid = false;
				}
			}
			else if (staffSwap.GetFirstContractKind() == ContractKind.none && staffSwap.GetSecondContractKind() == ContractKind.none)
			{
				txtNotes.Text = AppWindows.mainFrm.getString("staffSwapSwappingAllEqual");
			}
			// The notes group is shown only when some branch produced text. An empty note keeps it
			// in whatever state it was in.
			if (this.txtNotes.Text.Length > 0)
			{
				this.grpNotes.Visibility = Visibility.Visible;
			}
		}

		private void chkItem_Changed()
		{
			FMRTE_MacOS.MessageBox.Show("wahoo! ");
			this.checkCompatibility();
		}

		private void btnChangeStaffB_Click()
		{
			try
			{
				Window_SearchNamesController srch = new Window_SearchNamesController();
				srch.searchType = Window_SearchNamesController.SearchType.Staff;
				srch.lblTitle = AppWindows.mainFrm.getString("staffSwapChangeStaffBTitle");
				srch.LabelInfo = AppWindows.mainFrm.getString("staffSwapChangeStaffB");
				// The dialog must return an int, which is taken as a staff memory address. If no
				// loaded staff member matches, Find returns null and B is shown empty.
				if (srch.ShowDialog() && srch.returnObj is int)
				{
					staffSwap.SetSecondStaff(DataLoader.Staff.Find(st => st.MemoryAddress == (int)srch.returnObj));
					// A new second person allows save to run the swap again.
					swapped = false;
					// Panel A is refreshed as well because that call clears all four backgrounds
					// before checkCompatibility recolours them.
					this.updatePersonInfo_A();
					this.updatePersonInfo_B();
					this.checkCompatibility();
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.createErrorLog(ex);
				FMRTE_MacOS.MessageBox.Show(ex.Message, "Error");
			}
		}


	}
}
