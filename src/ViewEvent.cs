/*
 * Event codes raised by views; MenuViewPresenter.Execute switches on them and casts the attached
 * object per case.
 */
using UnityEngine;

public enum ViewEvent
{
	MenuActive,
	FreeCoins,
	BuyCar,
	BuyMap,
	ShowNextCar,
	ShowLastCar,
    Racing,
	Play,
	ExitGame,
	ShowType,
	SceneType,
	ShowSceneAndType,
	GameStart,
	GameRestart,
	Accelerate,
	ToMenu,
	SetSound,
	ShowPause,
	CameraChange,
	Collider,
	FreeLife,
	TimeOver,
	GameOver

   

}
