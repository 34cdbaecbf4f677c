/*
 * Exchanges the jobs and ties of two staff members. SwapStaffContracts first snapshots each
 * member's team, club, job, national team and national job into fields. Depending on the two
 * contract kinds, it then swaps club ties, national ties or both. The private helpers read only
 * those snapshots, so they see the pre-swap state even after the staff objects have been
 * reassigned, and they work only after SwapStaffContracts has filled the fields. Club ties move
 * through the club's coach, physio, director and scout swaps, team managers, chairmen and training
 * coach assignments. National ties move through coach and physio swaps and the national manager.
 */
using System;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;
using FMRTE_Core.Managers;
internal sealed class StaffSwapper
{
/// <summary>
/// Every call to SwapStaffContracts overwrites all of these fields, so they describe only the most
/// recent pair.
/// </summary>
private ZalsaTia.GameObjects.Staff firstStaff = null;
private ZalsaTia.GameObjects.Staff secondStaff = null;
private ContractKind firstContractKind = ContractKind.Def;
private ContractKind secondContractKind = ContractKind.Def;
private ZalsaTia.GameObjects.Team firstTeam = null;
private ZalsaTia.GameObjects.Team secondTeam = null;
private ZalsaTia.GameObjects.Club firstClub = null;
private ZalsaTia.GameObjects.Club secondClub = null;
private ZalsaTia.GameObjects.JobType firstJob = ZalsaTia.GameObjects.JobType.Free;
private ZalsaTia.GameObjects.JobType secondJob = ZalsaTia.GameObjects.JobType.Free;
private ZalsaTia.GameObjects.Team firstNationalTeam = null;
private ZalsaTia.GameObjects.Team secondNationalTeam = null;
private ZalsaTia.GameObjects.JobType firstNationJob = ZalsaTia.GameObjects.JobType.Free;
private ZalsaTia.GameObjects.JobType secondNationJob = ZalsaTia.GameObjects.JobType.Free;
internal ZalsaTia.GameObjects.Staff GetFirstStaff()
{
return firstStaff;
}
internal void SetFirstStaff(ZalsaTia.GameObjects.Staff staff)
{
firstStaff = staff;
}
internal ZalsaTia.GameObjects.Staff GetSecondStaff()
{
return secondStaff;
}
internal void SetSecondStaff(ZalsaTia.GameObjects.Staff staff)
{
secondStaff = staff;
}
internal ContractKind GetFirstContractKind()
{
return firstContractKind;
}
internal void SetFirstContractKind(ContractKind kind)
{
firstContractKind = kind;
}
internal ContractKind GetSecondContractKind()
{
return secondContractKind;
}
internal void SetSecondContractKind(ContractKind kind)
{
secondContractKind = kind;
}
/// <summary>
/// Returns true on completion and signals refusal by throwing SwapException. A null staff argument
/// fails at the first Team access.
/// </summary>
public bool SwapStaffContracts(ZalsaTia.GameObjects.Staff first, ZalsaTia.GameObjects.Staff second, ContractKind firstKind, ContractKind secondKind)
{
firstStaff = first;
secondStaff = second;
firstContractKind = firstKind;
secondContractKind = secondKind;
firstTeam = firstStaff.Team;
secondTeam = secondStaff.Team;
// Resets the clubs first, so a staff member without a team does not keep the club from a previous
// call.
firstClub = null;
secondClub = null;
if(firstStaff.Team!=null)
{
firstClub = firstStaff.Team.Club;
}
if(secondStaff.Team!=null)
{
secondClub = secondStaff.Team.Club;
}
firstJob = firstStaff.Job;
secondJob = secondStaff.Job;
firstNationalTeam = firstStaff.NationalTeam;
secondNationalTeam = secondStaff.NationalTeam;
firstNationJob = firstStaff.NationJob;
secondNationJob = secondStaff.NationJob;
if(firstStaff is Gamer || secondStaff is Gamer)
{
// The test reduces to: first job is Free, and second job is neither Manager nor Free. It is
// checked only when either staff is a Gamer. The mirrored case, with the second job Free, is not
// rejected here.
if(firstJob != JobType.Manager && firstJob == JobType.Free && secondJob != JobType.Manager && secondJob != JobType.Free)
{
throw new SwapException(SwapErrorType.CantSwapPlayer);
}
}
// Kind National matches both this condition and the next, so it swaps club and national ties and
// runs SwapContracts and FixContracts twice. Two Def kinds match neither condition and only reset
// the flags.
if(firstKind==ContractKind.NotContracted || firstKind==ContractKind.National || secondKind==ContractKind.NotContracted || secondKind==ContractKind.National)
{
SwapClubContracts();
firstStaff.SwapContracts(secondStaff,firstKind,secondKind);
firstStaff.FixContracts();
secondStaff.FixContracts();
// Jobs come from the pre-swap snapshots and are written only when they differ.
if(firstStaff.Job != secondJob)
{
firstStaff.Job = secondJob;
}
if(secondStaff.Job != firstJob)
{
secondStaff.Job = firstJob;
}
}
if(firstKind==ContractKind.Main || firstKind==ContractKind.National || secondKind==ContractKind.Main || secondKind==ContractKind.National)
{
// For a National kind this runs after the club swap, so a CantSwapNationalTeam exception leaves
// the club swap already applied.
this.SwapNationalContracts();
firstStaff.SwapContracts(secondStaff,firstKind,secondKind);
firstStaff.FixContracts();
secondStaff.FixContracts();
if(firstStaff.NationJob != secondNationJob)
{
firstStaff.NationJob = secondNationJob;
}
if(secondStaff.NationJob != firstNationJob)
{
secondStaff.NationJob = firstNationJob;
}
}
// Only the first staff's three flags are cleared, and only on paths that do not throw.
firstStaff.clubContractSwapDone = false;
firstStaff.nationContractSwapDone = false;
firstStaff.fullContractSwapDone = false;
return true;
}
private void SwapNationalContracts()
{
// Allowed only when both national jobs match or either is Free. For example, a national Manager
// paired with any other non-Free national job throws before anything national changes.
if(firstNationJob==secondNationJob || secondNationJob==JobType.Free || firstNationJob==JobType.Free)
{
firstStaff.NationalTeam = secondNationalTeam;
secondStaff.NationalTeam = firstNationalTeam;
if(firstNationalTeam!=null)
{
// The physio swap is tried only when the coach swap returns false.
if(!(firstNationalTeam.Club.SwapCoaches(firstStaff,secondStaff)))
{
firstNationalTeam.Club.SwapPhysio(firstStaff,secondStaff);
}
}
if(secondNationalTeam!=null)
{
if(!(secondNationalTeam.Club.SwapCoaches(secondStaff,firstStaff)))
{
secondNationalTeam.Club.SwapPhysio(secondStaff,firstStaff);
}
}
if(firstNationalTeam!=null)
{
if(firstNationalTeam.Manager==firstStaff)
{
firstNationalTeam.Manager = secondStaff;
}
}
if(secondNationalTeam!=null)
{
if(secondNationalTeam.Manager==secondStaff)
{
secondNationalTeam.Manager = firstStaff;
}
}
return;
}
throw new SwapException(SwapErrorType.CantSwapNationalTeam);
}
/// <summary>
/// Relies on the snapshot fields set by SwapStaffContracts; the staff Team properties are
/// reassigned before the snapshots are used.
/// </summary>
private void SwapClubContracts()
{
firstStaff.Team = secondTeam;
secondStaff.Team = firstTeam;
if(firstTeam!=null)
{
// Short-circuit chain: each later swap runs only when every earlier one returned false, so the
// chain stops at the first success. The director and scout swaps are skipped when the club
// snapshot is null.
if(!firstTeam.Club.SwapCoaches(firstStaff,secondStaff) && firstTeam!=null && !firstTeam.Club.SwapPhysio(firstStaff,secondStaff) && firstClub!=null && !firstClub.SwapManDirectors(firstStaff,secondStaff))
{
firstClub.SwapScouts(firstStaff,secondStaff);
}
}
if(secondTeam!=null)
{
if(!secondTeam.Club.SwapCoaches(secondStaff,firstStaff) && secondTeam!=null && !secondTeam.Club.SwapPhysio(secondStaff,firstStaff) && secondClub!=null && !secondClub.SwapManDirectors(secondStaff,firstStaff))
{
secondClub.SwapScouts(secondStaff,firstStaff);
}
}
if(firstTeam!=null)
{
// The chairman is checked only when the staff member was not the team's manager.
if(firstTeam.Manager==firstStaff)
{
firstTeam.Manager = secondStaff;
}
else
{
if(firstClub!=null)
{
if(firstClub.Chairman==firstStaff)
{
firstClub.Chairman = secondStaff;
}
}
}
}
if(secondTeam!=null)
{
if(secondTeam.Manager==secondStaff)
{
secondTeam.Manager = firstStaff;
}
else
{
if(secondClub!=null)
{
if(secondClub.Chairman==secondStaff)
{
secondClub.Chairman = firstStaff;
}
}
}
}
// Matches coach assignments by memory address rather than object identity. Each Find returns only
// the first matching assignment in a training.
foreach(Training training in DataLoader.Trainings)
{
CoachesAssignment tmp = null;
tmp = training.CoachesAssignments.Find(IsFirstStaffCoach);
if(tmp!=null)
{
// Moves the assignment only when the first staff's current contract belongs to this training's
// club.
if(firstStaff.HasContract==true)
{
if(firstStaff.Contract.Club.MemoryAddress==training.Club.MemoryAddress)
{
tmp.Coach = secondStaff;
}
}
}
tmp = training.CoachesAssignments.Find((CoachesAssignment assignment) => {
return assignment.Coach.MemoryAddress==secondStaff.MemoryAddress;
});
if(tmp!=null)
{
if(secondStaff.HasContract==true)
{
if(secondStaff.Contract.Club.MemoryAddress==training.Club.MemoryAddress)
{
tmp.Coach = firstStaff;
}
}
}
}
}
public static bool CanSwapStaff(ZalsaTia.GameObjects.Staff first, ZalsaTia.GameObjects.Staff second, ZalsaTia.GameObjects.JobType job, System.Boolean national)
{
try{
System.Boolean bothContracted = false;
if(national==true && (first.HasNationalTeamContract==true && second.HasNationalTeamContract==true))
{
bothContracted = true;
}
else
{
if(national==false && (first.HasContract==true && second.HasContract==true))
{
bothContracted = true;
}
else
{
bothContracted = false;
}
}
return false;
}
catch(System.Exception ex)
{
throw ex;
}
}
/// <summary>
/// Find predicate. It reads firstStaff at call time, so it matches whichever staff the latest swap
/// stored.
/// </summary>
private System.Boolean IsFirstStaffCoach(CoachesAssignment assignment)
{
return assignment.Coach.MemoryAddress==firstStaff.MemoryAddress;
}
}
