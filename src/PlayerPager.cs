/*
 * Serves pages of players from a list that the pager holds by reference.
 */
using System.Collections.Generic;

sealed class PlayerPager : PageSource<ZalsaTia.GameObjects.Player> {
  private readonly int offset;
  private readonly int totalCount;
  private List<ZalsaTia.GameObjects.Player> players;

  public PlayerPager(int offset, int totalCount, List<ZalsaTia.GameObjects.Player> players) {
    this.offset = offset;
    this.totalCount = totalCount;
    this.players = players;
  }

  /// <summary>
  /// Reports the size from the constructor's offset argument.
  /// </summary>
  public override int SizeData() {
    return this.offset;
  }

  public override IList<ZalsaTia.GameObjects.Player>
  Pull(int index, int count) {
    List<ZalsaTia.GameObjects.Player> page =
      new List<ZalsaTia.GameObjects.Player>();

    // Indices past the list's end are skipped, so index 8 and count 5 on a 10-item list return 2
    // players.
    for (int d = index; d <
      index + count; d++) {
      if (d < this.players.Count) {
        page.Add(this.players[d]);
      }
    }
    return page;
  }
}
