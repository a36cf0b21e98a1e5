public partial class CollaboEventQuiz : CollaboEventQuizBase
{
}
