using UnityEngine;
using System;

public partial class BaseballSim : MonoBehaviour
{
	public void DetermineTutorialHitResult(int iStep)
	{
		if (iStep == 0)
		{
			hitResult = EHitResult.DoubleRunnersTwoBases;
		}
		else if (iStep == 1)
		{
			hitResult = EHitResult.FlyOutRunnersHold;
		}
		else
		{
			hitResult = EHitResult.SingleRunnersTwoBases;
		}
	}

	public void DetermineBuntResult(PlayerData pitcherData, PlayerData batterData, bool bFoulsAllowed)
	{
		// A weak pop fly always ends as a pop-out, before any skill roll or foul check.
		if (contactType == EContactType.WeakPopFly)
		{
			hitResult = EHitResult.BuntPopout;
			return;
		}

		// calculate bunt skill
		int iPowerRating = batterData.PowerRating;
		int iSpeedRating = batterData.SpeedRating;
		int iBuntSkill;
		iBuntSkill = GetBuntRatingFromPowerAndSpeed(iPowerRating, iSpeedRating);

		// calculate foul chance
		float foulChance;
		// At skill 5 both branches give the median chance; the rate per point differs above and
		// below 5.
		if (bFoulsAllowed)
		{
			if (iBuntSkill > 5)
			{
				foulChance = BUNT_GOES_FOUL_MEDIAN_CHANCE + (iBuntSkill - 5) * BUNT_GOES_FOUL_OFFSET_PER_GOOD_RATING_POINT;
			}
			else
			{
				foulChance = BUNT_GOES_FOUL_MEDIAN_CHANCE + (5 - iBuntSkill) * BUNT_GOES_FOUL_OFFSET_PER_BAD_RATING_POINT;
			}
		}
		else
		{
			// A zero chance means the first roll can never give a foul.
			foulChance = 0f;
		}

		// calculate work chance
		float workChance;
		
		float dist = UnityEngine.Random.Range(0f, 1f);
		if (dist < foulChance)
		{
			hitResult = EHitResult.FoulBunt;
		}
		else
		{
			if (iBuntSkill > 5)
			{
				workChance = BUNT_WORKS_MEDIAN_CHANCE + (iBuntSkill - 5) * BUNT_WORKS_CHANCE_OFFSET_PER_GOOD_RATING_POINT;
			}
			else
			{
				workChance = BUNT_WORKS_MEDIAN_CHANCE + (5 - iBuntSkill) * BUNT_WORKS_CHANCE_OFFSET_PER_BAD_RATING_POINT;
			}
			
			// If the on-base defense is an in-field, no way the bunt will work
			if (fieldingManager.defenseTypeInfield == FieldingManager.DefenseType.InfieldIn)
			{
				// With the infield in, the bunt always fails: the lead runner is forced out or the
				// batter pops out.
				workChance = 0f;
			}

			// An unsuccessful bunt is usually the lead runner forced out
			dist = UnityEngine.Random.Range(0f, 1f);
			if (dist < workChance)
			{
				//
				// Roll for the bunt working, which doesn't necessarily mean the batter gets on base
				//
				float chanceToBeatOutBunt = 0f;
				// At speed 5 this chance is zero, and below 5 it is negative, so only faster
				// batters can beat out a bunt.
				chanceToBeatOutBunt += (iSpeedRating - 5) * BATTER_BEATS_OUT_BUNT_OFFSET_PER_GOOD_SPEED_RATING_POINT;

				dist = UnityEngine.Random.Range(0f, 1f);
				if (dist < chanceToBeatOutBunt)
				{
					hitResult = EHitResult.SingleOnBunt;
				}
				else
				{
					hitResult = EHitResult.SacrificeBuntRunnersAdvance;
				}
			}
			else
			{
				dist = UnityEngine.Random.Range(0f, 1f);
				// 50% chance it's a pop fly bunt, 50% chance it's a grounder bunt
				if (dist < 0.5f)
				{
					hitResult = EHitResult.PoorBuntLeadRunnerOut;
				}
				else
				{
					hitResult = EHitResult.BuntPopout;
				}
			}
		}
	}

	public int GetBuntRatingFromPowerAndSpeed(int iPowerRating, int iSpeedRating)
	{
		int iBuntSkill;

		// Bunt skill is determined by two factors - power and speed, to get a weighted skill value
		int inversePower = PlayerData.MAX_RATING + 1 - iPowerRating;

		// Avg the bad power and speed. Drag up the new bunting skill if the speed rating is higher.
		// Be generous overall with bunt skill.
		iBuntSkill = (inversePower + iSpeedRating + 1) / 2;

		// Bunt skill is never lower than the speed rating.
		if (iSpeedRating > iBuntSkill)
		{
			iBuntSkill = iSpeedRating;
		}
		// Never go below 1
		if (iBuntSkill < 1)
		{
			iBuntSkill = 1;
		}

		return iBuntSkill;
	}
}
