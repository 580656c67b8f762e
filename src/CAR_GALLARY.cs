/// <summary>
/// What a showroom button does; see GallaryCar.
/// </summary>
public enum CAR_GALLARY
{
	CAR_NEXT,
	CAR_PREV,
	CAR_BUY,
	CAR_SELECT,
	CAR_Back
}
