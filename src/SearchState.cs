/// <summary>
/// Carries a target, an integer index and a ProcessSource through plain getters and setters, with
/// no checks.
/// </summary>
class SearchState{fj target;int index;ProcessSource source;public SearchState(){}public fj GetTarget(){return target;}public void SetTarget(fj a){target=a;}public int GetIndex(){return index;}
public void SetIndex(int a){index=a;}public ProcessSource GetSource(){return source;}public void SetSource(ProcessSource a){source=a;}}
