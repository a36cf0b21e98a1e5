/// <summary>
/// Counts the entries whose value is true. An empty map gives 0.
/// </summary>
public class AchievementStatusMap : IntBoolMapEntity
{
	public int AchievedCount {
		get {
			int count = 0;
			foreach (var key in Map.Keys) {
				if (Map [key]) {
					count++;
				}
			}
			return count;
		}
	}
}
