/*
 * Shows a team's Id, name, introduction, member count and level. Setting Team stores the value and
 * refreshes every label at once. The setter needs a non-null team, since update reads its fields
 * directly.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using GameKit;

public class TeamViewModel : MonoBehaviour
{
    [SerializeField]
    UILabel Id;
    [SerializeField]
    UILabel Name;
    [SerializeField]
    UILabel Introduction;
    [SerializeField]
    UILabel MembersCount;
    [SerializeField]
    UILabel Level;


    Team team;
    
    public Team Team
    {
        get { return team; }
        set
        {
            team = value;
            update();
        }
    }
    
    void update()
    {
        Id.SetText(team.Id);
        Name.SetText(team.Name);
        Introduction.SetText(team.Introduction);
        MembersCount.SetText(team.MembersCount);
        Level.SetText(team.Level);
    }
}
