/*
 * Picks a normalised (x, y) target for one slot of a shot formation from the current rondo score
 * and returns it as a field position. The score is split into a stage, a sub-stage and a round.
 * Nested switches on these, on n, on index and on the slot number i select a fixed pair in the 0
 * to 1 range. Some tables then nudge one slot for a given round. Any combination that no case
 * covers keeps the centre default, and the last line converts the chosen pair using m_widthWarmup,
 * m_heightWarmup and g_ct.height.
 */
using UnityEngine;

public partial class Play : MonoBehaviour
{
	/// <summary>
	/// Returns the position for slot i. Everywhere n and index are only tested as zero versus
	/// nonzero, though n also indexes m_nPlayerCount2_ in the later sub-stages. A slot number
	/// beyond a table's last case, or a negative one, falls through every switch and gets the
	/// default. The result depends only on the arguments and the fields read, so a caller asking
	/// for slots 0, 1, 2 in turn under one score gets one consistent layout.
	/// </summary>
	private Vector2 GetShotFormation(ref TEAM team, ref PLAYER player, int n, int i, int index)
	{
		// Local working point. Branches overwrite it only when their case matches, and a few then
		// adjust one component in place.
		Vector2 vector;
		// Each stage spans 120 points of score. For example, a score of 250 gives 250 / 120 = 2.
		int nStage = g_.nRondoScore / 120;
		// Four sub-stages of 30 points repeat inside every stage. For 250: 250 / 30 = 8, and 8 % 4
		// = 0.
		int nSubStage = g_.nRondoScore / 30 % 4;
		// Inside one 30-point sub-stage, score / 10 takes three consecutive values, so the round
		// counts 0, 1, 2 in order. For 250: 25 % 3 = 1. A negative score can produce negative
		// remainders here and above, and those match no case label.
		int nRound = g_.nRondoScore / 10 % 3;
		// Default for anything unmatched: the centre, which the final conversion turns into x = 0
		// and y = -g_ct.height + m_heightWarmup.
		vector = new Vector2(0.5f, 0.5f);
		// Stage 0 covers scores 0 to 119 and has its own tables. Later stages alternate between
		// the odd-stage block and the even-stage block further down.
		if (nStage == 0)
		{
			// The four sub-stages of stage 0 grow from one placed slot, to two, to up to four.
			switch (nSubStage)
			{
			case 0:
				// Sub-stage 0 sets only slot 0, so every other slot stays at the centre.
				switch (nRound)
				{
				case 0:
					// With n nonzero, both index arms hold the same point, so index makes no
					// difference in this sub-stage.
					if (n != 0)
					{
						if (index != 0)
						{
							if (i == 0)
							{
								vector = new Vector2(0.3f, 0.9f);
							}
						}
						else if (i == 0)
						{
							vector = new Vector2(0.3f, 0.9f);
						}
					}
					else if (index != 0)
					{
						if (i == 0)
						{
							vector = new Vector2(0.5f, 0.6f);
						}
					}
					else if (i == 0)
					{
						vector = new Vector2(0.5f, 0.3f);
					}
					break;
				// Rounds 1 and 2 use identical points; only round 0 differs, for example (0.3,
				// 0.9) instead of (0.3, 0.55) when n is nonzero.
				case 1:
					if (n != 0)
					{
						if (index != 0)
						{
							if (i == 0)
							{
								vector = new Vector2(0.3f, 0.55f);
							}
						}
						else if (i == 0)
						{
							vector = new Vector2(0.3f, 0.55f);
						}
					}
					else if (index != 0)
					{
						if (i == 0)
						{
							vector = new Vector2(0.5f, 0.6f);
						}
					}
					else if (i == 0)
					{
						vector = new Vector2(0.2f, 0.3f);
					}
					break;
				case 2:
					if (n != 0)
					{
						if (index != 0)
						{
							if (i == 0)
							{
								vector = new Vector2(0.3f, 0.55f);
							}
						}
						else if (i == 0)
						{
							vector = new Vector2(0.3f, 0.55f);
						}
					}
					else if (index != 0)
					{
						if (i == 0)
						{
							vector = new Vector2(0.5f, 0.6f);
						}
					}
					else if (i == 0)
					{
						vector = new Vector2(0.2f, 0.3f);
					}
					break;
				}
				break;
			case 1:
				// Sub-stage 1 places slots 0 and 1. Only the arm with n and index both 0 also
				// depends on the round.
				if (n != 0)
				{
					if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.8f);
							break;
						case 1:
							vector = new Vector2(0.5f, 0.4f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.8f);
							break;
						case 1:
							vector = new Vector2(0.5f, 0.6f);
							break;
						}
					}
				}
				else if (index != 0)
				{
					switch (i)
					{
					case 0:
						vector = new Vector2(0.25f, 0.6f);
						break;
					case 1:
						vector = new Vector2(0.75f, 0.6f);
						break;
					}
				}
				else
				{
					// Round 0 puts slot 0 at y 0.075 and slot 1 at y 0.15, and round 1 swaps those
					// heights. Round 2 moves slot 0 to (0.5, 0.075) and slot 1 to (0.8, 0.25).
					switch (nRound)
					{
					case 0:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.25f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.75f, 0.15f);
							break;
						}
						break;
					case 1:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.25f, 0.15f);
							break;
						case 1:
							vector = new Vector2(0.75f, 0.075f);
							break;
						}
						break;
					case 2:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.25f);
							break;
						}
						break;
					}
				}
				break;
			case 2:
				// Sub-stage 2 switches on the round first. With n nonzero, rounds 0 and 1 place
				// two slots and round 2 places four. With n == 0, every round places two.
				switch (nRound)
				{
				case 0:
					// In round 0 the two index arms for n nonzero are identical. In round 1 they
					// differ only in slot 1.
					if (n != 0)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.775f, 0.55f);
								break;
							case 1:
								vector = new Vector2(0.425f, 0.5f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.775f, 0.55f);
								break;
							case 1:
								vector = new Vector2(0.425f, 0.5f);
								break;
							}
						}
					}
					else if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.9f, 0.6f);
							break;
						case 1:
							vector = new Vector2(0.65f, 0.5f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.9f, 0.31f);
							break;
						case 1:
							vector = new Vector2(0.525f, 0.25f);
							break;
						}
					}
					break;
				case 1:
					// Compared with round 0, the points for n == 0 here differ only slightly. Slot
					// 1 moves from (0.525, 0.25) to (0.575, 0.175) when index is 0.
					if (n != 0)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.725f, 0.6f);
								break;
							case 1:
								vector = new Vector2(0.675f, 0.55f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.725f, 0.6f);
								break;
							case 1:
								vector = new Vector2(0.6f, 0.6f);
								break;
							}
						}
					}
					else if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.9f, 0.6f);
							break;
						case 1:
							vector = new Vector2(0.5f, 0.6f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.9f, 0.32f);
							break;
						case 1:
							vector = new Vector2(0.575f, 0.175f);
							break;
						}
					}
					break;
				// Round 2 gives n nonzero four slots stepping down in y from 0.6 to 0.25, the same
				// for both values of index.
				case 2:
					if (n != 0)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.725f, 0.6f);
								break;
							case 1:
								vector = new Vector2(0.675f, 0.5f);
								break;
							case 2:
								vector = new Vector2(0.65f, 0.375f);
								break;
							case 3:
								vector = new Vector2(0.65f, 0.25f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.725f, 0.6f);
								break;
							case 1:
								vector = new Vector2(0.675f, 0.5f);
								break;
							case 2:
								vector = new Vector2(0.65f, 0.375f);
								break;
							case 3:
								vector = new Vector2(0.65f, 0.25f);
								break;
							}
						}
					}
					else if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.9f, 0.6f);
							break;
						case 1:
							vector = new Vector2(0.5f, 0.7f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.9f, 0.33f);
							break;
						case 1:
							vector = new Vector2(0.365f, 0.365f);
							break;
						}
					}
					break;
				}
				break;
			// Sub-stage 3 of stage 0. For n nonzero, rounds 0 and 1 share a two-slot table and
			// round 2 adds a third slot. For n == 0, four slots are used.
			case 3:
				if (n != 0)
				{
					// Rounds 0 and 1 fall through to one table. Only round 2 has its own table.
					switch (nRound)
					{
					case 0:
					case 1:
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.8f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.5f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.8f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.6f);
								break;
							}
						}
						break;
					case 2:
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.8f);
								break;
							case 1:
								vector = new Vector2(0.4f, 0.5f);
								break;
							case 2:
								vector = new Vector2(0.6f, 0.5f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.8f);
								break;
							case 1:
								vector = new Vector2(0.4f, 0.6f);
								break;
							case 2:
								vector = new Vector2(0.6f, 0.6f);
								break;
							}
						}
						break;
					}
				}
				else if (index == 0)
				{
					// With n and index both 0, four slots are placed. Slots 2 and 3 share x = 0.5
					// and differ in y.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.3f, 0.1f);
						break;
					case 1:
						vector = new Vector2(0.7f, 0.1f);
						break;
					case 2:
						vector = new Vector2(0.5f, 0.075f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.25f);
						break;
					}
					// Both nudges run after the switch and only in round 2. Slot 2 goes from x 0.5
					// to 0.55 and slot 3 from 0.5 to 0.45, so they no longer share x = 0.5.
					if (nRound == 2 && i == 2)
					{
						vector.x += 0.05f;
					}
					if (nRound == 2 && i == 3)
					{
						vector.x -= 0.05f;
					}
				}
				else
				{
					// With index nonzero, the four points do not depend on the round.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.15f, 0.7f);
						break;
					case 1:
						vector = new Vector2(0.85f, 0.7f);
						break;
					case 2:
						vector = new Vector2(0.5f, 0.3f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.6f);
						break;
					}
				}
				break;
			}
		}
		else if (nStage % 2 != 0)
		{
			// Odd stages: 1, 3, 5 and so on, meaning scores 120 to 239, 360 to 479, and onward.
			switch (nSubStage)
			{
			case 0:
				if (n != 0)
				{
					// For an odd stage nStage % 8 is 1, 3, 5 or 7. This test therefore holds only
					// for stages 1, 9, 17 and so on, and those always place two slots whatever the
					// round.
					if (nStage % 8 < 2)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.5f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.7f);
								break;
							}
						}
					}
					else
					{
						// Other odd stages repeat those two slots in rounds 0 and 1 and add a
						// third slot in round 2.
						switch (nRound)
						{
						case 0:
						case 1:
							if (index != 0)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.5f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.7f);
									break;
								}
							}
							break;
						case 2:
							if (index != 0)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.4f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.6f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.4f, 0.6f);
									break;
								}
							}
							break;
						}
					}
				}
				else if (index == 0)
				{
					// For n == 0 with index 0, rounds 0 and 1 share one two-slot table and round 2
					// uses its own.
					switch (nRound)
					{
					case 0:
					case 1:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.3f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.7f, 0.075f);
							break;
						}
						break;
					case 2:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.25f);
							break;
						}
						break;
					}
				}
				else
				{
					// For index nonzero, the two slots are fixed for every round.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.25f, 0.6f);
						break;
					case 1:
						vector = new Vector2(0.75f, 0.6f);
						break;
					}
				}
				break;
			case 1:
				if (n != 0)
				{
					// Stages with nStage % 8 of 1 or 3 use a three-slot table regardless of the
					// round. Stages with 5 or 7 go to the round switch, whose rounds 0 and 1
					// repeat those same points; only round 2 differs.
					if (nStage % 8 < 4)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.6f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.4f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.7f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.5f);
								break;
							}
						}
					}
					else
					{
						switch (nRound)
						{
						case 0:
						case 1:
							if (index != 0)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.6f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.4f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.5f);
									break;
								}
							}
							break;
						case 2:
							if (index != 0)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.4f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.6f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.4f, 0.6f);
									break;
								}
							}
							break;
						}
					}
				}
				else if (index == 0)
				{
					// Rounds 0 and 1 swap the heights 0.075 and 0.25 between slots 0 and 1. Round
					// 2 matches the round 2 table of sub-stage 0.
					switch (nRound)
					{
					case 0:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.3f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.7f, 0.25f);
							break;
						}
						break;
					case 1:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.3f, 0.25f);
							break;
						case 1:
							vector = new Vector2(0.7f, 0.075f);
							break;
						}
						break;
					case 2:
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.25f);
							break;
						}
						break;
					}
				}
				else
				{
					// For index nonzero, two slots at y 0.6 are placed, independent of the round.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.3f, 0.6f);
						break;
					case 1:
						vector = new Vector2(0.7f, 0.6f);
						break;
					}
				}
				break;
			case 2:
				// For n == 0, the layout depends on nStage / 2 % 2. That value is 0 for stages 1,
				// 5, 9 and 1 for stages 3, 7, 11, and both layouts use four slots.
				if (n == 0)
				{
					if (nStage / 2 % 2 == 0)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.15f, 0.65f);
								break;
							case 1:
								vector = new Vector2(0.85f, 0.65f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.3f);
								break;
							case 3:
								vector = new Vector2(0.5f, 0.6f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.325f, 0.075f);
								break;
							case 1:
								vector = new Vector2(0.675f, 0.075f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.075f);
								break;
							case 3:
								vector = new Vector2(0.5f, 0.25f);
								break;
							}
							// Same round 2 sideways shift as in stage 0: slot 2 goes to x 0.55 and
							// slot 3 to x 0.45.
							if (nRound == 2 && i == 2)
							{
								vector.x += 0.05f;
							}
							if (nRound == 2 && i == 3)
							{
								vector.x -= 0.05f;
							}
						}
					}
					else if (index != 0)
					{
						// Stages 3, 7, 11 with index nonzero: slots 0 and 1 sit side by side at y
						// 0.4, and slots 2 and 3 sit wider at y 0.65.
						switch (i)
						{
						case 0:
							vector = new Vector2(0.4f, 0.4f);
							break;
						case 1:
							vector = new Vector2(0.6f, 0.4f);
							break;
						case 2:
							vector = new Vector2(0.2f, 0.65f);
							break;
						case 3:
							vector = new Vector2(0.8f, 0.65f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.4f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.6f, 0.075f);
							break;
						case 2:
							vector = new Vector2(0.3f, 0.25f);
							break;
						case 3:
							vector = new Vector2(0.7f, 0.25f);
							break;
						}
					}
				}
				else if (index != 0)
				{
					// For n nonzero, the four points do not depend on stage or round. Index
					// changes only slots 1 to 3; slot 0 stays at (0.5, 0.9).
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.4f, 0.65f);
						break;
					case 2:
						vector = new Vector2(0.6f, 0.65f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.4f);
						break;
					}
				}
				else
				{
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.4f, 0.7f);
						break;
					case 2:
						vector = new Vector2(0.6f, 0.7f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.6f);
						break;
					}
				}
				break;
			case 3:
				// Within the odd stages, only sub-stage 3 reads m_nPlayerCount2_. With n == 0 that
				// is element 0: a count of exactly 3 selects a three-slot table, and any other
				// count selects a four-slot table.
				if (n == 0)
				{
					if (nStage / 2 % 2 == 0)
					{
						if (index != 0)
						{
							// A count of 3 drops slot 3 and spreads the remaining three points,
							// here at y 0.5 and 0.6.
							if (m_nPlayerCount2_[n] == 3)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.2f, 0.5f);
									break;
								case 1:
									vector = new Vector2(0.8f, 0.5f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.6f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.15f, 0.65f);
									break;
								case 1:
									vector = new Vector2(0.85f, 0.65f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.3f);
									break;
								case 3:
									vector = new Vector2(0.5f, 0.6f);
									break;
								}
							}
						}
						else if (m_nPlayerCount2_[n] == 3)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.275f, 0.075f);
								break;
							case 1:
								vector = new Vector2(0.725f, 0.075f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.075f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.3f, 0.175f);
								break;
							case 1:
								vector = new Vector2(0.7f, 0.175f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.05f);
								break;
							case 3:
								vector = new Vector2(0.5f, 0.175f);
								break;
							}
							// The round adjustments stack on the table. Round 0 lowers slot 0's y
							// from 0.175 to 0.125, round 1 lowers slot 2's y from 0.05 to 0, and
							// round 2 shifts slots 2 and 3 sideways by 0.05.
							switch (nRound)
							{
							case 0:
								if (i == 0)
								{
									vector.y -= 0.05f;
								}
								break;
							case 1:
								if (i == 2)
								{
									vector.y -= 0.05f;
								}
								break;
							}
							if (nRound == 2 && i == 2)
							{
								vector.x += 0.05f;
							}
							if (nRound == 2 && i == 3)
							{
								vector.x -= 0.05f;
							}
						}
					}
					else if (index != 0)
					{
						// Stages 3, 7, 11 with index nonzero have the same split on the count:
						// three slots when it is 3, four otherwise.
						if (m_nPlayerCount2_[n] == 3)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.2f, 0.6f);
								break;
							case 1:
								vector = new Vector2(0.8f, 0.6f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.4f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.4f, 0.4f);
								break;
							case 1:
								vector = new Vector2(0.6f, 0.4f);
								break;
							case 2:
								vector = new Vector2(0.2f, 0.65f);
								break;
							case 3:
								vector = new Vector2(0.8f, 0.65f);
								break;
							}
						}
					}
					else if (m_nPlayerCount2_[n] == 3)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.275f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.725f, 0.075f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.075f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.4f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.6f, 0.075f);
							break;
						case 2:
							vector = new Vector2(0.3f, 0.25f);
							break;
						case 3:
							vector = new Vector2(0.7f, 0.25f);
							break;
						}
					}
				}
				else if (index == 0)
				{
					// For n nonzero with index 0, a count of exactly 5 gives five slots, with a
					// separate layout for stages where nStage % 8 == 1. Any other count uses the
					// six-slot table.
					if (m_nPlayerCount2_[n] == 5)
					{
						if (nStage % 8 == 1)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.4125f, 0.7f);
								break;
							case 2:
								vector = new Vector2(0.5875f, 0.7f);
								break;
							case 3:
								vector = new Vector2(0.35f, 0.55f);
								break;
							case 4:
								vector = new Vector2(0.65f, 0.55f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.3f, 0.7f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.7f);
								break;
							case 3:
								vector = new Vector2(0.7f, 0.7f);
								break;
							case 4:
								vector = new Vector2(0.5f, 0.55f);
								break;
							}
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.9f);
							break;
						case 1:
							vector = new Vector2(0.4f, 0.7f);
							break;
						case 2:
							vector = new Vector2(0.6f, 0.7f);
							break;
						case 3:
							vector = new Vector2(0.5f, 0.6f);
							break;
						case 4:
							vector = new Vector2(0.3f, 0.6f);
							break;
						case 5:
							vector = new Vector2(0.7f, 0.6f);
							break;
						}
					}
				}
				else if (m_nPlayerCount2_[n] <= 4)
				{
					// With index nonzero, counts up to 4 share a four-slot table. Exactly 5 splits
					// again on nStage % 8 == 1, and any larger count gets six slots.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.375f, 0.65f);
						break;
					case 2:
						vector = new Vector2(0.625f, 0.65f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.3f);
						break;
					}
				}
				else if (m_nPlayerCount2_[n] == 5)
				{
					// Stages 1, 9, 17 put slots 3 and 4 low and wide at y 0.4. Other odd stages
					// put slot 2 at the centre line and only slot 4 at y 0.4.
					if (nStage % 8 == 1)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.9f);
							break;
						case 1:
							vector = new Vector2(0.4f, 0.65f);
							break;
						case 2:
							vector = new Vector2(0.6f, 0.65f);
							break;
						case 3:
							vector = new Vector2(0.3f, 0.4f);
							break;
						case 4:
							vector = new Vector2(0.7f, 0.4f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.9f);
							break;
						case 1:
							vector = new Vector2(0.25f, 0.65f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.7f);
							break;
						case 3:
							vector = new Vector2(0.75f, 0.65f);
							break;
						case 4:
							vector = new Vector2(0.5f, 0.4f);
							break;
						}
					}
				}
				else
				{
					// Six slots: the four-slot layout for counts up to 4 with slots 1 and 2 moved
					// up to y 0.75, plus slots 4 and 5 at y 0.45.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.375f, 0.75f);
						break;
					case 2:
						vector = new Vector2(0.625f, 0.75f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.3f);
						break;
					case 4:
						vector = new Vector2(0.25f, 0.45f);
						break;
					case 5:
						vector = new Vector2(0.75f, 0.45f);
						break;
					}
				}
				break;
			}
		}
		else
		{
			// Even stages from 2 on, meaning scores 240 to 359, 480 to 599, and onward. Stage 0
			// never reaches this block because it was handled first.
			switch (nSubStage)
			{
			case 0:
				// For n == 0, stages with nStage / 2 % 2 of 0 (4, 8, 12) and the others (2, 6, 10)
				// differ only when index is nonzero. With index 0, both use the same three points.
				if (n == 0)
				{
					if (nStage / 2 % 2 == 0)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.2f, 0.5f);
								break;
							case 1:
								vector = new Vector2(0.8f, 0.5f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.6f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.275f, 0.075f);
								break;
							case 1:
								vector = new Vector2(0.725f, 0.075f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.075f);
								break;
							}
						}
					}
					else if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.2f, 0.6f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.6f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.4f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.275f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.725f, 0.075f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.075f);
							break;
						}
					}
				}
				else
				{
					// For n nonzero this is the same round table as odd-stage sub-stage 0: two
					// slots in rounds 0 and 1, three in round 2.
					switch (nRound)
					{
					case 0:
					case 1:
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.5f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.7f);
								break;
							}
						}
						break;
					case 2:
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.7f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.4f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.6f, 0.7f);
								break;
							case 2:
								vector = new Vector2(0.4f, 0.6f);
								break;
							}
						}
						break;
					}
				}
				break;
			case 1:
				// The n nonzero part matches odd-stage sub-stage 1 point for point, including the
				// nStage % 8 < 4 split.
				if (n != 0)
				{
					if (nStage % 8 < 4)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.6f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.4f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.5f, 0.9f);
								break;
							case 1:
								vector = new Vector2(0.5f, 0.7f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.5f);
								break;
							}
						}
					}
					else
					{
						switch (nRound)
						{
						case 0:
						case 1:
							if (index != 0)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.6f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.4f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.5f);
									break;
								}
							}
							break;
						case 2:
							if (index != 0)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.5f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.4f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.5f, 0.9f);
									break;
								case 1:
									vector = new Vector2(0.6f, 0.7f);
									break;
								case 2:
									vector = new Vector2(0.4f, 0.6f);
									break;
								}
							}
							break;
						}
					}
				}
				else if (nStage < 8)
				{
					// Only stages 2, 4 and 6 reach here, and the round rather than i picks the
					// point. Every slot of one call therefore gets the same position; for example,
					// round 1 with index 0 gives (0.8, 0.05).
					if (index != 0)
					{
						switch (nRound)
						{
						case 0:
							vector = new Vector2(0.2f, 0.5f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.5f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.6f);
							break;
						}
					}
					else
					{
						switch (nRound)
						{
						case 0:
							vector = new Vector2(0.2f, 0.05f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.05f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.2f);
							break;
						}
					}
				}
				else if (nStage / 2 % 2 == 0)
				{
					// From stage 8 on, an i-based table replaces the round-based one. This arm
					// takes stages 8, 12, 16 and so on.
					if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.2f, 0.5f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.5f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.6f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.2f, 0.05f);
							break;
						case 1:
							vector = new Vector2(0.8f, 0.05f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.2f);
							break;
						}
						// In round 2, slot 2 goes from y 0.2 to 0.1.
						if (nRound == 2 && i == 2)
						{
							vector.y -= 0.1f;
						}
					}
				}
				else if (index != 0)
				{
					// Stages 10, 14, 18 and so on with index nonzero: three fixed slots, no round
					// adjustment.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.2f, 0.6f);
						break;
					case 1:
						vector = new Vector2(0.8f, 0.6f);
						break;
					case 2:
						vector = new Vector2(0.5f, 0.4f);
						break;
					}
				}
				else
				{
					// Here slot 2 starts lowest at y 0.05 and slots 0 and 1 at 0.2.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.2f, 0.2f);
						break;
					case 1:
						vector = new Vector2(0.8f, 0.2f);
						break;
					case 2:
						vector = new Vector2(0.5f, 0.05f);
						break;
					}
					// Round 0 takes slot 0 from y 0.2 to 0.1, round 1 does the same for slot 1,
					// and round 2 keeps the table values.
					switch (nRound)
					{
					case 0:
						if (i == 0)
						{
							vector.y -= 0.1f;
						}
						break;
					case 1:
						if (i == 1)
						{
							vector.y -= 0.1f;
						}
						break;
					}
				}
				break;
			case 2:
				// Sub-stage 2 of even stages gives n == 0 five slots. For n nonzero it uses the
				// same four-slot tables as odd-stage sub-stage 2.
				if (n == 0)
				{
					if (nStage / 2 % 2 == 0)
					{
						if (index != 0)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.15f, 0.65f);
								break;
							case 1:
								vector = new Vector2(0.85f, 0.65f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.3f);
								break;
							case 3:
								vector = new Vector2(0.35f, 0.5f);
								break;
							case 4:
								vector = new Vector2(0.65f, 0.5f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.3f, 0.05f);
								break;
							case 1:
								vector = new Vector2(0.7f, 0.05f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.05f);
								break;
							case 3:
								vector = new Vector2(0.4f, 0.25f);
								break;
							case 4:
								vector = new Vector2(0.6f, 0.25f);
								break;
							}
						}
					}
					else if (index != 0)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.4f, 0.3f);
							break;
						case 1:
							vector = new Vector2(0.6f, 0.3f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.5f);
							break;
						case 3:
							vector = new Vector2(0.2f, 0.65f);
							break;
						case 4:
							vector = new Vector2(0.8f, 0.65f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.4f, 0.05f);
							break;
						case 1:
							vector = new Vector2(0.6f, 0.05f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.15f);
							break;
						case 3:
							vector = new Vector2(0.3f, 0.25f);
							break;
						case 4:
							vector = new Vector2(0.7f, 0.25f);
							break;
						}
					}
				}
				else if (index != 0)
				{
					// These four points match odd-stage sub-stage 2 for n nonzero and index
					// nonzero.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.4f, 0.65f);
						break;
					case 2:
						vector = new Vector2(0.6f, 0.65f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.4f);
						break;
					}
				}
				else
				{
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.4f, 0.7f);
						break;
					case 2:
						vector = new Vector2(0.6f, 0.7f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.6f);
						break;
					}
				}
				break;
			case 3:
				// Like odd-stage sub-stage 3, a count of 3 at m_nPlayerCount2_[n] gives three
				// slots. With n == 0, any other count gives five slots here rather than four.
				if (n == 0)
				{
					if (nStage / 2 % 2 == 0)
					{
						if (index != 0)
						{
							if (m_nPlayerCount2_[n] == 3)
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.2f, 0.5f);
									break;
								case 1:
									vector = new Vector2(0.8f, 0.5f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.6f);
									break;
								}
							}
							else
							{
								switch (i)
								{
								case 0:
									vector = new Vector2(0.15f, 0.5f);
									break;
								case 1:
									vector = new Vector2(0.85f, 0.5f);
									break;
								case 2:
									vector = new Vector2(0.5f, 0.3f);
									break;
								case 3:
									vector = new Vector2(0.4f, 0.6f);
									break;
								case 4:
									vector = new Vector2(0.6f, 0.6f);
									break;
								}
							}
						}
						else if (m_nPlayerCount2_[n] == 3)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.275f, 0.075f);
								break;
							case 1:
								vector = new Vector2(0.725f, 0.075f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.075f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.3f, 0.05f);
								break;
							case 1:
								vector = new Vector2(0.7f, 0.05f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.05f);
								break;
							case 3:
								vector = new Vector2(0.4f, 0.25f);
								break;
							case 4:
								vector = new Vector2(0.6f, 0.25f);
								break;
							}
							// Round 0 changes slot 1's y from 0.05 to 0.15 and round 1 does the
							// same for slot 0. Round 2 keeps the table values.
							switch (nRound)
							{
							case 0:
								if (i == 1)
								{
									vector.y += 0.1f;
								}
								break;
							case 1:
								if (i == 0)
								{
									vector.y += 0.1f;
								}
								break;
							}
						}
					}
					else if (index != 0)
					{
						// Stages 2, 6, 10 with index nonzero: three slots when the count is 3,
						// otherwise five.
						if (m_nPlayerCount2_[n] == 3)
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.2f, 0.6f);
								break;
							case 1:
								vector = new Vector2(0.8f, 0.6f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.4f);
								break;
							}
						}
						else
						{
							switch (i)
							{
							case 0:
								vector = new Vector2(0.4f, 0.3f);
								break;
							case 1:
								vector = new Vector2(0.6f, 0.3f);
								break;
							case 2:
								vector = new Vector2(0.5f, 0.5f);
								break;
							case 3:
								vector = new Vector2(0.2f, 0.65f);
								break;
							case 4:
								vector = new Vector2(0.8f, 0.65f);
								break;
							}
						}
					}
					else if (m_nPlayerCount2_[n] == 3)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.275f, 0.075f);
							break;
						case 1:
							vector = new Vector2(0.725f, 0.075f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.075f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.4f, 0.05f);
							break;
						case 1:
							vector = new Vector2(0.6f, 0.05f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.15f);
							break;
						case 3:
							vector = new Vector2(0.3f, 0.25f);
							break;
						case 4:
							vector = new Vector2(0.7f, 0.25f);
							break;
						}
					}
				}
				else if (index == 0)
				{
					// Unlike the odd-stage block, a count of 5 here has a single layout for every
					// stage. It equals the odd-stage layout used when nStage % 8 is not 1.
					if (m_nPlayerCount2_[n] == 5)
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.9f);
							break;
						case 1:
							vector = new Vector2(0.3f, 0.7f);
							break;
						case 2:
							vector = new Vector2(0.5f, 0.7f);
							break;
						case 3:
							vector = new Vector2(0.7f, 0.7f);
							break;
						case 4:
							vector = new Vector2(0.5f, 0.55f);
							break;
						}
					}
					else
					{
						switch (i)
						{
						case 0:
							vector = new Vector2(0.5f, 0.9f);
							break;
						case 1:
							vector = new Vector2(0.4f, 0.7f);
							break;
						case 2:
							vector = new Vector2(0.6f, 0.7f);
							break;
						case 3:
							vector = new Vector2(0.5f, 0.6f);
							break;
						case 4:
							vector = new Vector2(0.3f, 0.6f);
							break;
						case 5:
							vector = new Vector2(0.7f, 0.6f);
							break;
						}
					}
				}
				else if (m_nPlayerCount2_[n] <= 4)
				{
					// With index nonzero, counts up to 4 share four slots, exactly 5 gets its own
					// five-slot table, and larger counts get six.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.375f, 0.65f);
						break;
					case 2:
						vector = new Vector2(0.625f, 0.65f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.3f);
						break;
					}
				}
				else if (m_nPlayerCount2_[n] == 5)
				{
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.25f, 0.65f);
						break;
					case 2:
						vector = new Vector2(0.5f, 0.7f);
						break;
					case 3:
						vector = new Vector2(0.75f, 0.65f);
						break;
					case 4:
						vector = new Vector2(0.5f, 0.4f);
						break;
					}
				}
				else
				{
					// Six-slot table; it differs from the odd-stage one only in slots 4 and 5, at
					// x 0.3 and 0.7 instead of 0.25 and 0.75.
					switch (i)
					{
					case 0:
						vector = new Vector2(0.5f, 0.9f);
						break;
					case 1:
						vector = new Vector2(0.375f, 0.75f);
						break;
					case 2:
						vector = new Vector2(0.625f, 0.75f);
						break;
					case 3:
						vector = new Vector2(0.5f, 0.3f);
						break;
					case 4:
						vector = new Vector2(0.3f, 0.45f);
						break;
					case 5:
						vector = new Vector2(0.7f, 0.45f);
						break;
					}
				}
				break;
			}
		}
		// Converts the normalised point to field coordinates. x is mirrored about 0.5 and scaled
		// so that 0 and 1 map to +m_widthWarmup and -m_widthWarmup. y maps 1 to -g_ct.height and 0
		// to -g_ct.height + 2 * m_heightWarmup. For (0.3, 0.9) the result is (0.4 * m_widthWarmup,
		// -g_ct.height + 0.2 * m_heightWarmup).
		return new Vector2((0.5f - vector.x) * m_widthWarmup * 2f, -g_ct.height + (1f - vector.y) * m_heightWarmup * 2f);
	}
}
