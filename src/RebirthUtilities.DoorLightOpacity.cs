/*
 * Decides whether a door or hatch should stop light (lightOpacity 255) or let it through (0),
 * based on its rotation, its neighbours in the same layer and the block directly beneath it. The
 * one method runs an ordered chain of rules for each rotation, with one set of chains for hatches
 * and another for every other door type. Each rule asks whether a pair of nearby cells are both
 * non-air and fully opaque, and the first rule that matches decides. The chosen value is written
 * to _blockValue.Block.lightOpacity and also returned, so callers can use either.
 */
using System;
using UnityEngine;

public partial class RebirthUtilities
{
	/// <summary>
	/// Returns 255 when this call wrote 255 to _blockValue.Block.lightOpacity, and 0 otherwise,
	/// because every write of 255 is paired with num = 255. openDoor only matters in rules that
	/// have two outcomes; many rules give the same value whether the door is open or closed. For a
	/// hatch whose rotation is outside 0 to 27, no branch matches, nothing is written and 0 is
	/// returned. For any other doorType, such rotations reach the final open/closed default. Any
	/// doorType string other than exactly "hatch" uses the door chains.
	/// </summary>
	public static int CheckBlockPosition(global::WorldBase _world, global::Chunk _chunk, global::Vector3i _blockPos, global::BlockValue _blockValue, string doorType = "door", bool openDoor = false)
	{
		// The result starts at 0 and is only raised to 255 together with a write of 255. A path
		// that writes 0, or writes nothing at all, therefore returns 0.
		int num = 0;
		// The cell one step down on the y axis is read once here. Most rules below need it to be a
		// wall, meaning non-air with lightOpacity of at least 255. The last neighbour rule in most
		// hatch chains needs it to be air instead. The door branch for rotation 10 overwrites this
		// variable with a different cell before any test reads it.
		global::BlockValue block = _world.GetBlock(new global::Vector3i(_blockPos.x, _blockPos.y - 1, _blockPos.z));
		// A scratch position reused for every neighbour lookup. Each rule builds a new coordinate
		// into it just before calling _world.GetBlock, so no earlier coordinate carries over.
		global::Vector3i vector3i = default(global::Vector3i);
		// other and blockValue hold the two sides of the pair a rule is testing. They are reloaded
		// before each test that reads them, so a value read for an earlier rule never decides a
		// later one.
		global::BlockValue other = default(global::BlockValue);
		global::BlockValue blockValue = default(global::BlockValue);
		// blockValue2 holds the first cell of a diagonal or offset pair. The second cell goes into
		// a local such as blockValue3 or blockValue12, declared inside the block that reads it, so
		// each rotation branch has its own copy.
		global::BlockValue blockValue2 = default(global::BlockValue);
		// Hatches use their own chains, one per rotation. The string comparison is ordinal and
		// case-sensitive, so "Hatch" or "hatch " falls through to the door chains below.
		if (doorType == "hatch")
		{
			// Hatch rotations 24 to 27 skip every neighbour check. An open hatch here always
			// blocks light and returns 255; a closed one always passes light and returns 0.
			if (_blockValue.rotation >= 24 && _blockValue.rotation <= 27)
			{
				if (openDoor)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					_blockValue.Block.lightOpacity = 0;
				}
			}
			else if (_blockValue.rotation == 0)
			{
				// Hatch rotation 0. The rules below are tried in order and the first match
				// decides. Rotation 4 runs the identical rule list with the same cells and
				// outcomes, so a change here usually needs the same change there.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// A cell counts as a wall when it is not BlockValue.Air and its Block.lightOpacity
				// is at least 255. This rule needs both x-side cells and the block below to be
				// walls. The Air comparisons come before the opacity reads, so with &&
				// short-circuiting no opacity is read once any of the three cells is air. A match
				// gives 0 in both door states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					// Both arms write 0, so in this rule openDoor does not change the outcome, and
					// num stays at 0.
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					// Reached only when the x pair or the floor failed the wall test. The z-axis
					// pair, z+1 and z-1, is tried next and overwrites other and blockValue.
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					blockValue = _world.GetBlock(vector3i);
					// If the z pair and the floor are all walls, the result follows openDoor: 255
					// when open, 0 when closed. This is the only rule in rotation 0's list, apart
					// from the final default, where the two states differ.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// The next rule looks one step back along z, at the diagonal cells (x+1,
						// z-1) and (x-1, z-1). It still needs the block below to be a wall.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						// If the diagonal pair and the floor are all walls, the hatch passes light
						// (0) in either state.
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							// The x pair is read again, this time for the opposite floor case:
							// both x-side cells are walls while the block below is empty.
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// Unlike the earlier tests, this one needs the block below to equal
							// BlockValue.Air and never reads its opacity. Example: opaque cells at
							// x+1 and x-1 with nothing underneath give lightOpacity 255 and a
							// result of 255, even for a closed hatch. Because the first rule needs
							// a wall below and this one needs air below, the two can never match
							// the same world state.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								// No rule matched, so the code falls back to the plain mapping:
								// 255 when open, 0 when closed. Every hatch chain for rotations 0
								// to 23 ends with this same default.
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 1)
			{
				// Hatch rotation 1 swaps the roles of the axes compared with rotation 0: a walled
				// z pair gives 0, and a walled x pair gives 255 only when open. Its diagonal rule
				// reads the x-1 column, (x-1, z+1) and (x-1, z-1). Rotation 7 runs the same list.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z-side cells and the floor are all walls, the hatch passes light in both
				// states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
					blockValue = _world.GetBlock(vector3i);
					// Reached only when the z pair or the floor failed. If the x pair over a solid
					// floor are walls, the result is 255 when open and 0 when closed.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// Checks the diagonal cells on the x-1 side, one ahead and one behind on
						// z. A match passes light whatever openDoor is.
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// This is the same air-floor rule as in rotation 0: both x neighbours
							// are walls over an empty cell below, giving 255 in either state. It
							// reloads the x pair even though the rule two steps earlier already
							// read the same two cells.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								// Default for rotation 1: an open hatch blocks light, a closed one
								// passes it.
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 2)
			{
				// Hatch rotation 2 follows rotation 0, except that its diagonal rule reads the z+1
				// row, (x+1, z+1) and (x-1, z+1). Rotation 6 repeats this list exactly.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 0 regardless of openDoor.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					blockValue = _world.GetBlock(vector3i);
					// If the z pair and the floor are walls, the result is 255 when open and 0
					// when closed.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// This time the diagonal row is at z+1. As with the other diagonal rules
						// in the first eight hatch rotations, a match passes light in both states.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// Air-floor rule: walls at x+1 and x-1 with nothing below make the
							// hatch opaque in both states. Example: x+1 and x-1 both opaque, below
							// is air, openDoor false; the earlier rules fail and the method
							// returns 255.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 3)
			{
				// Hatch rotation 3 mirrors rotation 1, but its diagonal rule uses the x+1 column,
				// (x+1, z+1) and (x+1, z-1). Rotation 5 uses the same list.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair is walled over a solid floor, the result is 0 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
					blockValue = _world.GetBlock(vector3i);
					// If the x pair is walled over a solid floor, the result is 255 when open and
					// 0 when closed.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// Checks the diagonal column at x+1. A match gives 0 whatever the door
						// state.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// The air-floor rule again: walls at x+1 and x-1 with an empty cell
							// below give 255 in both states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								// Default for rotation 3: the result follows openDoor.
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 4)
			{
				// Hatch rotation 4 uses the same neighbour cells and outcomes as rotation 0,
				// including the diagonal pair at z-1.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// Order matters: if both the x pair and the z pair are walls, this x-pair rule
				// wins, and the result is 0 even for an open hatch. Example: stone on all four
				// sides and below with openDoor true still returns 0.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					blockValue = _world.GetBlock(vector3i);
					// Reached only when the x-pair test failed, so a walled z pair here gives 255
					// when open and 0 when closed.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// Checks the diagonal pair at z-1. Both door states give 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// This rule needs the block below to be air, so it never overlaps the
							// first rule, which needs a wall below.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 5)
			{
				// Hatch rotation 5 repeats rotation 3's rules: the z pair first, then the x pair,
				// then the x+1 diagonal column, then the air-floor rule, then the default.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 0 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
					blockValue = _world.GetBlock(vector3i);
					// If the x pair and the floor are walls, the result is 255 only when the hatch
					// is open.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// Checks the cells at (x+1, z+1) and (x+1, z-1). If both are walls and the
						// floor is solid, the result is 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// If the x pair is walled over an air floor, the result is 255 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 6)
			{
				// Hatch rotation 6 repeats rotation 2: the x pair, then the z pair, then the z+1
				// diagonal row, then the air-floor rule.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 0 whether the hatch is open
				// or closed.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					blockValue = _world.GetBlock(vector3i);
					// If the z pair and the floor are walls, the result is 255 when open and 0
					// when closed.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// Checks the diagonal row at z+1, (x+1, z+1) and (x-1, z+1). A match gives
						// 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// If the x pair is walled with an empty cell below, the result is 255
							// in both states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 7)
			{
				// Hatch rotation 7 repeats rotation 1: the z pair, then the x pair, then the x-1
				// diagonal column, then the air-floor rule.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 0 for both door states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
					other = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
					blockValue = _world.GetBlock(vector3i);
					// If the x pair and the floor are walls, the result is 255 when open and 0
					// when closed.
					if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// Checks the x-1 column at z+1 and z-1. A match gives 0.
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
							blockValue = _world.GetBlock(vector3i);
							// If the x pair is walled over air, the result is 255 in both states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 8)
			{
				// Hatch rotation 8 uses a different pattern with four rules, most of which ignore
				// openDoor. A walled x pair over a solid floor gives 255. Walled z-1 diagonals
				// with the middle cell (x, z-1) empty give 255. A walled x pair over an air floor
				// gives 0. Otherwise the open/closed default applies.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// Both states give 255 here, the opposite of rotation 0's first rule, which tests
				// the same cells.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					// Three cells one step back on z are read: both diagonals and the cell
					// straight behind at (x, z-1).
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue4 = _world.GetBlock(vector3i);
					// This rule needs the two diagonal cells and the floor to be walls while the
					// middle cell (x, z-1) is air. A non-air middle cell makes the rule fail, and
					// control moves on to the x-pair air-floor test.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue4.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled with an empty cell below, the result is 0 in
						// both states, the reverse of the same test in rotations 0 to 7.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// Default for rotation 8: 255 when open, 0 when closed.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 9)
			{
				// Hatch rotation 9 has six rules. A walled x pair over a solid floor gives 255.
				// Walled z-1 diagonals over a solid floor then split on the middle cell (x, z-1).
				// A walled x pair over an air floor follows openDoor. A walled z pair gives 0. The
				// walled x+1 column gives 0. Otherwise the default applies.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue5 = _world.GetBlock(vector3i);
					// Unlike rotation 8, the middle cell (x, z-1) is not part of this match; it is
					// tested inside. A walled diagonal pair over a solid floor therefore always
					// settles the result here, and control never reaches the later rules.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is air, the result is 255 in both states. If it holds
						// anything, the branches below give 0 in both states.
						if (blockValue5.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the hatch passes light in either
							// state.
							_blockValue.Block.lightOpacity = 0;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, openDoor decides in this
						// rotation: 255 when open, 0 when closed.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							// The z pair is read into other and blockValue, overwriting the x-pair
							// values, which are no longer needed.
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 0 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 0;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
							else
							{
								// The last neighbour rule checks the x+1 column at z+1 and z-1. A
								// match gives 0 in both states.
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 0;
									}
									else
									{
										_blockValue.Block.lightOpacity = 0;
									}
								}
								else if (openDoor)
								{
									// Default for rotation 9: the result follows openDoor.
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 10)
			{
				// Hatch rotation 10 has four rules. A walled x pair over a solid floor gives 255.
				// Walled z-1 diagonals over a solid floor give 255 when the middle cell (x, z-1)
				// is air, and otherwise follow openDoor. A walled x pair over an air floor gives
				// 0. Otherwise the default applies. Rotations 16 and 18 use this shape with the
				// row at z+1.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 whatever openDoor says.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue6 = _world.GetBlock(vector3i);
					// As in rotation 9, the middle cell is tested inside the match rather than as
					// part of it, so walled diagonals over a solid floor always end the search
					// here.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is air, the result is 255 either way. A non-air
						// middle cell falls to the openDoor split below, where rotation 9 would
						// give a constant 0.
						if (blockValue6.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the result is 255 when open and 0
							// when closed.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states, as in rotation 8.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// Default for rotation 10.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 11)
			{
				// Hatch rotation 11 follows rotation 9 step for step, except that its last
				// neighbour rule reads the x-1 column, (x-1, z+1) and (x-1, z-1), instead of x+1.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue7 = _world.GetBlock(vector3i);
					// Checks the z-1 diagonals over a solid floor. The middle cell (x, z-1) is
					// checked inside the branch, not in this condition.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is air, the result is 255 for both states. Otherwise
						// the result is 0 for both.
						if (blockValue7.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the result is 0 regardless of
							// openDoor.
							_blockValue.Block.lightOpacity = 0;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, openDoor decides: 255 when
						// open, 0 when closed.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 0 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 0;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
							else
							{
								// Checks the x-1 column at z+1 and z-1, which sets this rotation
								// apart from rotation 9. A match gives 0.
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 0;
									}
									else
									{
										_blockValue.Block.lightOpacity = 0;
									}
								}
								else if (openDoor)
								{
									// Default for rotation 11.
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 12)
			{
				// Hatch rotation 12 reverses most of rotation 9's outcomes. A walled x pair over a
				// solid floor gives 0. Walled z-1 diagonals give 0 when the middle cell (x, z-1)
				// is air and 255 when it is not. A walled x pair over an air floor follows
				// openDoor. A walled z pair gives 255. The walled x+1 column at z±1 gives 255.
				// Otherwise the default applies.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 0 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue8 = _world.GetBlock(vector3i);
					// Checks the z-1 diagonals over a solid floor. Example: x+1 is a wall but x-1
					// is air, so the first rule fails; (x±1, z-1) and the floor are walls and (x,
					// z-1) holds stone, so the method returns 255.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is empty, the result is 0 in both states. If it is
						// occupied, the result is 255 in both states.
						if (blockValue8.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the result is 255 whether open or
							// closed.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 255 when open
						// and 0 when closed.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 255 in both
							// states, the reverse of rotation 9's 0.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else
							{
								// Checks the x+1 column at z+1 and z-1. A match gives 255 in both
								// states.
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
									else
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
								}
								else if (openDoor)
								{
									// Default for rotation 12.
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 13)
			{
				// Hatch rotation 13 has four rules. A walled z pair over a solid floor gives 255.
				// The walled x+1 column at z±1 over a solid floor gives 255 only when the middle
				// cell (x+1, z) is air. A walled x pair over an air floor gives 0. Otherwise the
				// default applies. Rotation 15 repeats the list.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
					global::BlockValue blockValue9 = _world.GetBlock(vector3i);
					// Here the middle cell (x+1, z) is part of the match itself. If it is not air,
					// the rule fails and control moves on to the air-floor test instead of giving
					// a separate outcome.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue9.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states. This needs (x+1, z) to be non-air, so it can match exactly when
						// the previous rule failed because that middle cell was filled.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// Default for rotation 13.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 14)
			{
				// Hatch rotation 14 mirrors rotation 12 along z: the diagonal split uses the z+1
				// row and the middle cell (x, z+1), while the last neighbour rule still reads the
				// x+1 column at z±1.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 0 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue10 = _world.GetBlock(vector3i);
					// Checks the diagonal cells at (x+1, z+1) and (x-1, z+1) over a solid floor.
					// The middle cell decides the outcome inside.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If (x, z+1) is air, the result is 0 in both states. If it holds a block,
						// the result is 255 in both states.
						if (blockValue10.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the hatch blocks light in either
							// state.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result follows openDoor.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 255 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else
							{
								// Checks the x+1 column at z+1 and z-1. A match gives 255 in both
								// states.
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
									else
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
								}
								else if (openDoor)
								{
									// Default for rotation 14.
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 15)
			{
				// Hatch rotation 15 runs exactly rotation 13's four rules with the same cells and
				// outcomes.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
					global::BlockValue blockValue11 = _world.GetBlock(vector3i);
					// Requires walls at (x+1, z+1), (x+1, z-1) and below, with (x+1, z) empty. A
					// match gives 255.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue11.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 16)
			{
				// Hatch rotation 16 is rotation 10 with the diagonal row moved to z+1. A walled x
				// pair over a solid floor gives 255. Walled z+1 diagonals give 255 when (x, z+1)
				// is air, and otherwise follow openDoor. A walled x pair over an air floor gives
				// 0. Rotation 18 runs the same list.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue15 = _world.GetBlock(vector3i);
					// Checks the z+1 diagonals over a solid floor. The middle cell (x, z+1) is
					// checked inside the branch.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is empty, the result is 255 either way. If it is
						// occupied, the result is 255 when open and 0 when closed.
						if (blockValue15.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so an open hatch blocks light.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 17)
			{
				// Hatch rotation 17 is rotation 11 mirrored along z: the diagonal split reads the
				// z+1 row with middle cell (x, z+1), and the last neighbour rule reads the x-1
				// column.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue16 = _world.GetBlock(vector3i);
					// Checks the z+1 diagonals over a solid floor. A match always decides the
					// result, based on the middle cell.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell (x, z+1) is air, the result is 255 in both states. If
						// it is filled, the result is 0 in both states.
						if (blockValue16.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							// The middle cell is filled, so the hatch passes light in either
							// state.
							_blockValue.Block.lightOpacity = 0;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 255 when open
						// and 0 when closed.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 0 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 0;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
							else
							{
								// Checks the x-1 column at z+1 and z-1. A match gives 0.
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 0;
									}
									else
									{
										_blockValue.Block.lightOpacity = 0;
									}
								}
								else if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 18)
			{
				// Hatch rotation 18 repeats rotation 16's list: the x pair first, then the z+1
				// diagonals with their middle-cell split, then the air-floor rule, then the
				// default.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue17 = _world.GetBlock(vector3i);
					// Checks the z+1 diagonals over a solid floor. An air middle cell gives 255;
					// otherwise the result follows openDoor.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (blockValue17.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 19)
			{
				// Hatch rotation 19 is rotation 9 mirrored along z: it uses the z+1 diagonals with
				// middle cell (x, z+1), and its last rule checks the x+1 column.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue18 = _world.GetBlock(vector3i);
					// Checks the z+1 diagonals over a solid floor. The result depends only on the
					// middle cell.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If (x, z+1) is air, the result is 255 in both states. If it is filled,
						// the result is 0 in both states.
						if (blockValue18.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 0;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 255 when open
						// and 0 when closed.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 0 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 0;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
							else
							{
								// Checks the x+1 column at z+1 and z-1. A match gives 0.
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 0;
									}
									else
									{
										_blockValue.Block.lightOpacity = 0;
									}
								}
								else if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 20)
			{
				// Hatch rotation 20 matches rotation 12, except that its last neighbour rule reads
				// the x-1 column, (x-1, z+1) and (x-1, z-1), and gives 255 on a match.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 0 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue19 = _world.GetBlock(vector3i);
					// Checks the z-1 diagonals over a solid floor. The middle cell (x, z-1)
					// decides the result inside the branch.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is air, the result is 0 in both states. If it is
						// occupied, the result is 255 in both states.
						if (blockValue19.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the hatch blocks light in either
							// state.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result follows openDoor.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 255 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else
							{
								// Checks the x-1 column at z+1 and z-1, where rotation 12 checks
								// x+1.
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								// If the column cells and the floor are walls, the result is 255
								// whatever openDoor says.
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
									else
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
								}
								else if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 21)
			{
				// Hatch rotation 21 resembles rotation 13 with the column moved to x-1. A walled z
				// pair over a solid floor gives 255. Walled (x-1, z±1) over a solid floor splits
				// on the middle cell (x-1, z): 255 when it is air, openDoor otherwise. A walled x
				// pair over an air floor gives 0. Rotation 23 repeats this list.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
					global::BlockValue blockValue20 = _world.GetBlock(vector3i);
					// Unlike rotation 13, the middle cell is tested inside this rule rather than
					// in its condition, so a walled x-1 column over a solid floor always settles
					// the result.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If (x-1, z) is air, the result is 255 either way. If it is occupied, the
						// result follows openDoor.
						if (blockValue20.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							// The middle cell is occupied, so the result is 255 when open and 0
							// when closed.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
			else if (_blockValue.rotation == 22)
			{
				// Hatch rotation 22 is rotation 14 with the last neighbour rule moved to the x-1
				// column. A match there gives 255.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 0 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 0;
					}
					else
					{
						_blockValue.Block.lightOpacity = 0;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue21 = _world.GetBlock(vector3i);
					// Checks the z+1 diagonals over a solid floor. The middle cell (x, z+1)
					// decides the result inside.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is air, the result is 0 in both states. If it is
						// filled, the result is 255 in both states.
						if (blockValue21.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result follows openDoor.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else
						{
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
							other = _world.GetBlock(vector3i);
							vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
							blockValue = _world.GetBlock(vector3i);
							// If the z pair and the floor are walls, the result is 255 in both
							// states.
							if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
							{
								if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
							}
							else
							{
								// Checks the x-1 column at z+1 and z-1. A match gives 255.
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
								other = _world.GetBlock(vector3i);
								vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
								blockValue = _world.GetBlock(vector3i);
								if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
								{
									if (openDoor)
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
									else
									{
										_blockValue.Block.lightOpacity = 255;
										num = 255;
									}
								}
								else if (openDoor)
								{
									_blockValue.Block.lightOpacity = 255;
									num = 255;
								}
								else
								{
									_blockValue.Block.lightOpacity = 0;
								}
							}
						}
					}
				}
			}
			else if (_blockValue.rotation == 23)
			{
				// Hatch rotation 23 repeats rotation 21: the z pair, then the x-1 column split on
				// (x-1, z), then the air-floor rule, then the default.
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
					global::BlockValue blockValue22 = _world.GetBlock(vector3i);
					// Checks (x-1, z+1), (x-1, z-1) and the floor. A match always ends the search,
					// with the outcome depending on (x-1, z).
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						// If the middle cell is empty, the result is 255 in both states. If it is
						// occupied, the result follows openDoor.
						if (blockValue22.Equals(global::BlockValue.Air))
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
							else
							{
								_blockValue.Block.lightOpacity = 255;
								num = 255;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
						other = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
						blockValue = _world.GetBlock(vector3i);
						// If the x pair is walled over an air floor, the result is 0 in both
						// states.
						if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation >= 24 && _blockValue.rotation <= 27)
		{
			// Door chains for any doorType other than "hatch" start here. Rotations 24 to 27 use
			// the bare open/closed mapping, the same as hatches in that range.
			if (openDoor)
			{
				_blockValue.Block.lightOpacity = 255;
				num = 255;
			}
			else
			{
				_blockValue.Block.lightOpacity = 0;
			}
		}
		else if (_blockValue.rotation == 0)
		{
			// Door rotation 0 tries five rules. A walled z pair gives 0. A walled x pair gives
			// 255. Walled z+1 row diagonals give 255. The walled x+1 column at z±1 gives 0.
			// Otherwise the default applies. In door rotations 0 to 7, every neighbour rule needs
			// the block below to be a wall, and none of them tests for an air floor.
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
			blockValue = _world.GetBlock(vector3i);
			// The first two door rules write their value with no openDoor check at all. From the
			// diagonal rules onward the code branches on openDoor, but both arms give the same
			// value until the default.
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				// If the z pair and the floor are walls, the door passes light whether open or
				// closed.
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// Reached when the z pair or the floor failed the test. If the x pair and the
				// floor are walls, the result is 255.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					// Example: opaque blocks at x+1, x-1 and below, with z+1 empty. The first rule
					// fails on the air cell, this one matches, and the method returns 255 for an
					// open or a closed door.
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks the z+1 row, (x+1, z+1) and (x-1, z+1). A match gives 255 in both
					// states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// blockValue2 is reloaded with the same (x+1, z+1) cell it held for the
						// previous rule. Its new partner is (x+1, z-1).
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue12 = _world.GetBlock(vector3i);
						// If the x+1 column and the floor are walls, the result is 0 in both
						// states.
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue12.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue12.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// Default for door rotation 0: 255 when open, 0 when closed.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 1)
		{
			// Door rotation 1 swaps the first two rules of rotation 0, so a walled x pair gives 0
			// and a walled z pair gives 255. It then checks the x+1 column (255), then the z-1 row
			// (0), before the default.
			vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
			blockValue = _world.GetBlock(vector3i);
			// If the x pair and the floor are walls, the result is 0 in both states.
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				// If the z pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks (x+1, z+1) and (x+1, z-1). A match gives 255 in both states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// blockValue3 already exists in this block, so it is reassigned rather
						// than declared again, now holding (x-1, z-1) next to (x+1, z-1).
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						blockValue3 = _world.GetBlock(vector3i);
						// If the z-1 row and the floor are walls, the result is 0 in both states.
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 2)
		{
			// Door rotation 2: a walled z pair gives 0, a walled x pair gives 255, the walled z-1
			// row gives 255, and the walled x-1 column gives 0, followed by the default.
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
			blockValue = _world.GetBlock(vector3i);
			// If the z pair and the floor are walls, the result is 0 in both states.
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				// If the x pair and the floor are walls, the result is 255 in both states.
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks (x+1, z-1) and (x-1, z-1). A match gives 255.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// Checks the x-1 column at z+1 and z-1. A match gives 0 in both states.
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 3)
		{
			// Door rotation 3: a walled x pair gives 0, a walled z pair gives 255, the walled x-1
			// column gives 255, and the walled z+1 row gives 0, followed by the default.
			vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
			blockValue = _world.GetBlock(vector3i);
			// If the x pair and the floor are walls, the result is 0 in both states.
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks (x-1, z+1) and (x-1, z-1). A match gives 255.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// Checks the z+1 row, (x+1, z+1) and (x-1, z+1). A match gives 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 4)
		{
			// Door rotation 4: a walled z pair gives 0, a walled x pair gives 255, the walled z+1
			// row gives 255, and the walled x-1 column gives 0. It differs from rotation 0 only in
			// that last column.
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
			blockValue = _world.GetBlock(vector3i);
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks the z+1 row. A match gives 255 in both states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// Checks the x-1 column at z+1 and z-1. A match gives 0.
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue13 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue13.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue13.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 5)
		{
			// Door rotation 5: a walled x pair gives 0, a walled z pair gives 255, the walled x-1
			// column gives 255, and the walled z-1 row gives 0, followed by the default.
			vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
			blockValue = _world.GetBlock(vector3i);
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks the x-1 column at z+1 and z-1. A match gives 255 in both states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// Checks the z-1 row, (x+1, z-1) and (x-1, z-1). A match gives 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
						blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 6)
		{
			// Door rotation 6: a walled z pair gives 0, a walled x pair gives 255, the walled z-1
			// row gives 255, and the walled x+1 column gives 0, followed by the default.
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
			blockValue = _world.GetBlock(vector3i);
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
				blockValue = _world.GetBlock(vector3i);
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks the z-1 row. A match gives 255 in both states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// Checks the x+1 column at z+1 and z-1. A match gives 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
						global::BlockValue blockValue13 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue13.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue13.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 7)
		{
			// Door rotation 7: a walled x pair gives 0, a walled z pair gives 255, the walled x+1
			// column gives 255, and the walled z+1 row gives 0, followed by the default.
			vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
			other = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z);
			blockValue = _world.GetBlock(vector3i);
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				_blockValue.Block.lightOpacity = 0;
			}
			else
			{
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
				blockValue = _world.GetBlock(vector3i);
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
				else
				{
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// Checks the x+1 column at z+1 and z-1. A match gives 255 in both states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
					}
					else
					{
						// Checks the z+1 row, (x+1, z+1) and (x-1, z+1). A match gives 0.
						vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z + 1);
						blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (_blockValue.rotation == 10)
		{
			// Door rotation 10 has its own layout. Its pairs are offset unevenly, one cell to x+1
			// and two cells to x-2. Before any test runs, the floor variable is replaced by the
			// cell at (x, z-1) on the same level, so every rule in this branch checks that cell
			// instead of the block below.
			vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z);
			other = _world.GetBlock(vector3i);
			// This reads two cells over on the negative x side, unlike the one-cell offsets used
			// everywhere else in the method.
			vector3i = new global::Vector3i(_blockPos.x - 2, _blockPos.y, _blockPos.z);
			blockValue = _world.GetBlock(vector3i);
			vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
			// From here on, block holds (x, z-1) at the same height, and the value read from y-1
			// is no longer used for the rest of the call.
			block = _world.GetBlock(vector3i);
			// If x+1, x-2 and (x, z-1) are all walls, the result is 0 when open and 255 when
			// closed. This is the only rule in the method whose open and closed outcomes run this
			// way round.
			if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
			{
				if (openDoor)
				{
					_blockValue.Block.lightOpacity = 0;
				}
				else
				{
					_blockValue.Block.lightOpacity = 255;
					num = 255;
				}
			}
			else
			{
				// Checks the same uneven pair one step forward on z, (x+1, z+1) and (x-2, z+1),
				// together with (x, z-1). A match gives 255 in both states.
				vector3i = new global::Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z + 1);
				other = _world.GetBlock(vector3i);
				vector3i = new global::Vector3i(_blockPos.x - 2, _blockPos.y, _blockPos.z + 1);
				blockValue = _world.GetBlock(vector3i);
				if (!other.Equals(global::BlockValue.Air) && !blockValue.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && other.Block.lightOpacity >= 255 && blockValue.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
				{
					if (openDoor)
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
					else
					{
						_blockValue.Block.lightOpacity = 255;
						num = 255;
					}
				}
				else
				{
					// blockValue3 reads (x, z-1), the cell that block already holds, so this rule
					// in effect needs (x, z+1) and (x, z-1) to be walls.
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1);
					blockValue2 = _world.GetBlock(vector3i);
					vector3i = new global::Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1);
					global::BlockValue blockValue3 = _world.GetBlock(vector3i);
					// If both cells are walls, the result is 0 in both states.
					if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
					{
						if (openDoor)
						{
							_blockValue.Block.lightOpacity = 0;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
					else
					{
						// The last neighbour rule moves up one level, reading (x, y+1, z+1) and
						// (x, y+1, z-1) alongside the same (x, z-1) cell. A match gives 0 in both
						// states.
						vector3i = new global::Vector3i(_blockPos.x, _blockPos.y + 1, _blockPos.z + 1);
						blockValue2 = _world.GetBlock(vector3i);
						vector3i = new global::Vector3i(_blockPos.x, _blockPos.y + 1, _blockPos.z - 1);
						blockValue3 = _world.GetBlock(vector3i);
						if (!blockValue2.Equals(global::BlockValue.Air) && !blockValue3.Equals(global::BlockValue.Air) && !block.Equals(global::BlockValue.Air) && blockValue2.Block.lightOpacity >= 255 && blockValue3.Block.lightOpacity >= 255 && block.Block.lightOpacity >= 255)
						{
							if (openDoor)
							{
								_blockValue.Block.lightOpacity = 0;
							}
							else
							{
								_blockValue.Block.lightOpacity = 0;
							}
						}
						else if (openDoor)
						{
							// Default for door rotation 10: 255 when open, 0 when closed.
							_blockValue.Block.lightOpacity = 255;
							num = 255;
						}
						else
						{
							_blockValue.Block.lightOpacity = 0;
						}
					}
				}
			}
		}
		else if (openDoor)
		{
			// Every remaining door rotation (8, 9, 11 to 23, and anything above 27) has no
			// neighbour rules and takes the plain mapping: 255 when open, 0 when closed.
			_blockValue.Block.lightOpacity = 255;
			num = 255;
		}
		else
		{
			_blockValue.Block.lightOpacity = 0;
		}
		// num is 255 exactly when this call wrote 255, so the caller gets the same value that was
		// written to the block.
		return num;
	}
}
