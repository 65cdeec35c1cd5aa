/*
 * Gives access to a list of game id strings.
 */
using System.Collections.Generic;

public interface IGameId
{
    List<string> GameIds { get; }
}
