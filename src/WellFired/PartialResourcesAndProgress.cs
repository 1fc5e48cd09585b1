/*
 * Sequencer event that pays out an interaction's partial points, and optionally gold or gems,
 * spread over the event's Duration. FireEvent reads the totals from the active interaction, works
 * out an interval and a batch size, and schedules AddPoints and AddResources with InvokeRepeating.
 * ProcessEvent reports progress. EndEvent pays one last batch, marks the interaction complete and
 * cancels the repeats. The given counters keep payouts from exceeding the totals.
 */
using UnityEngine;
using WellFired;

namespace WellFired
{
	[USequencerFriendlyName("PartialResourcesAndProgress")]
	[USequencerEvent("EltaTra/Partial Resources And Progress")]
	public class PartialResourcesAndProgress : USEventBase
	{

		public bool giveResources = false;
		private int pointsToGive;
		private int goldToGive;
		private int gemsToGive;

		private int pointsGiven;
		private int goldGiven;
		private int gemsGiven;
		public Color color = Color.red;

		public bool givePoints = true;
		public float givePointsPeriod = 0.2f; // period over which to repeatedly call AddPoint if Duration is too little

		public float giveResourcesPeriod = 1f;
		/// <summary>
		/// Batch sizes stay at 1 unless FireEvent finds that the natural interval is shorter than
		/// the configured period.
		/// </summary>
		private int pointsPerIteration = 1;
		private int goldPerIteration = 1;
		private int gemsPerIteration = 1;

		public override void FireEvent ()
		{
			pointsToGive = InteractionController.Instance.activeInteraction.partialPoints;
			goldToGive = InteractionController.Instance.activeInteraction.getPartialGold();
			gemsToGive = InteractionController.Instance.activeInteraction.getPartialGems();

			float point_iter = Duration/pointsToGive;
			// Points are grouped if paying one point per call would tick faster than
			// givePointsPeriod. Example: a Duration of 4 with 50 points gives 0.08 s; the batch is
			// floor(0.2 / 0.08) + 1 = 3 and the interval becomes 0.24 s. About 16 ticks then pay
			// 48 points, and the AddPoints call in EndEvent pays the last 2.
			if (point_iter < givePointsPeriod)
			{
				pointsPerIteration = Mathf.FloorToInt(givePointsPeriod / point_iter) + 1;
				point_iter = Duration/pointsToGive * pointsPerIteration;
			}

			InvokeRepeating("AddPoints", point_iter, point_iter);

			// Only one currency is paid. Gold wins when its total is positive, and the other total
			// is set to zero so that AddResources skips it.
			if (giveResources)
			{
				if (goldToGive > 0)
				{
					float gold_iter = Duration/goldToGive;
					if (gold_iter < giveResourcesPeriod)
					{
						goldPerIteration = Mathf.FloorToInt(giveResourcesPeriod / gold_iter) + 1;
						gold_iter = Duration/goldToGive * goldPerIteration;
					}
					InvokeRepeating("AddResources", gold_iter, gold_iter);
					gemsToGive = 0;
					
				}
				else if (gemsToGive > 0)
				{
					float gem_iter = Duration/gemsToGive;
					if (gem_iter < giveResourcesPeriod)
					{
						gemsPerIteration = Mathf.FloorToInt(giveResourcesPeriod / gem_iter) + 1;
						gem_iter = Duration/gemsToGive * gemsPerIteration;
					}
					InvokeRepeating("AddResources", gem_iter, gem_iter);
					goldToGive = 0;
				}
			}
		}

		public void AddPoints()
		{
			// The last batch is trimmed to what remains, so the total is never exceeded.
			if (pointsGiven < pointsToGive)
			{
				int batch = Mathf.Min(pointsPerIteration, pointsToGive - pointsGiven);
				PointController.Instance.addPoints(batch, string.Empty, color, false);
				pointsGiven += batch;
			}
		}

		public void AddResources()
		{
			if (goldGiven < goldToGive)
			{
				int goldBatch = Mathf.Min(goldPerIteration, goldToGive - goldGiven);
				GameplayResources.Instance.addGold(goldBatch, PrefsKeysMain.ResourcesSource.Interaction);
				goldGiven += goldBatch;
			}
			if (gemsGiven < gemsToGive)
			{
				int gemsBatch = Mathf.Min(gemsPerIteration, gemsToGive - gemsGiven);
				GameplayResources.Instance.addGems(gemsBatch, PrefsKeysMain.ResourcesSource.Interaction);
				gemsGiven += gemsBatch;
			}
		}

		public void reportProgress(float progress)
		{
			if (InteractionController.Instance.activeInteraction != null)
			{
				InteractionController.Instance.activeInteraction.fractionCompleted = progress;
			}
		}

		public override void ProcessEvent (float deltaTime)
		{
			// The value passed in is divided by Duration to give the fraction stored on the active
			// interaction.
			float cur_progress = deltaTime/Duration;
			reportProgress(cur_progress);
		}
		
		public override void EndEvent ()
		{
			AddPoints();
			if (giveResources)
			{
				AddResources();
			}
			InteractionController.Instance.activeInteraction.fractionCompleted = 1f;
			CancelInvoke();
		}
		
		public override void UndoEvent()
		{
		}

	}
}
