// placings are First + n, ties are JointFirst + n
public enum GameResult
{
	NotYetSet = 0,
	None = 0,
	First,
	Second,
	Third,
	Fourth,
	JointFirst,
	JointSecond,
	JointThird,
	JointFourth
}
