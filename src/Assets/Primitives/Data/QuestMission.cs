/*
 * Holds an id and name that stay at their defaults until Initialize reads them from a dictionary.
 */
using GameKit;

public class QuestMission : IEntity
{
    public QuestMission()
    {
    }

    public int Id { get; private set; }

    public string Name { get; private set; }

    public void Initialize(System.Collections.IDictionary dictionary)
    {
        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
    }

    /// <summary>
    /// Key strings Initialize uses to look up each value in its dictionary.
    /// </summary>
    class ValueKey
    {
        public static readonly string Id = "id";

        public static readonly string Name = "name";
    }
}
