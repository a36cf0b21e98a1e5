public partial class CollaboEventMission : CollaboEventMissionBase
{
}
