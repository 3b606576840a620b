/// <summary>
/// Enumerates the two camera capture modes: thumbnail or full-size photo.
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}
