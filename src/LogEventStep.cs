/// <summary>
/// Logged steps backed by uint and numbered from 1 (GameStart) to 17 (RewardFirstTank), so zero
/// names no step.
/// </summary>
public enum LogEventStep : uint
{
	GameStart = 1u,
	SelectServer,
	EnterGame,
	LoginSucc,
	LoadMainPre,
	LoadMainEnd,
	JumpTutorial,
	TutorialStep1,
	TutorialStep2,
	TutorialStep3,
	TutorialStep4,
	TutorialStep5,
	TutorialEnd,
	LoadBattlePre,
	LoadBattleEnd,
	NameChangeBefore,
	RewardFirstTank,
}
