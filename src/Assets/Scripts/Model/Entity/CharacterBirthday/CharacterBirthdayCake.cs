public partial class CharacterBirthdayCake : CharacterBirthdayCakeBase
{
}
