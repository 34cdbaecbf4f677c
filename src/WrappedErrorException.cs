/*
 * An exception carrying a GameContext, set at construction and readable or replaceable later.
 */
using System;

sealed class WrappedErrorException : Exception {
  private GameContext payload;

  public WrappedErrorException(GameContext context) {
    SetPayload(context);
  }

  public GameContext GetPayload() {
    return payload;
  }

  public void SetPayload(GameContext context) {
    payload = context;
  }
}
