/*
 * Declares MatchmakingActions in GameActions as a class with no members.
 */
using GameServer;
using Model;
using Persistence;

namespace GameActions
{
	public class MatchmakingActions
	{
	}
}
