/// <summary>
/// Pairs a user card with an id that is the index as text, so index 3 gives "3".
/// </summary>
public class LiveCharacter
{
    public LiveCharacter(UserCard userCard, int index)
    {
        Id = GetId(index);
        this.UserCard = userCard;    
    }
	
    public UserCard UserCard { get; private set; }
    public string Id { get; private set; }
	
	string GetId(int index)
	{
		return index.ToString();
	}
}
