/// <summary>
/// Names three car drive types: four-wheel, front-wheel and rear-wheel drive.
/// </summary>
public enum CarDriveType
{
	FourWheelDrive,
	FrontWheelDrive,
	RearWheelDrive
}
