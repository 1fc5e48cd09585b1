/// <summary>
/// The screen that SocialControllerPro tells how a Facebook login or post ended (setReceiver).
/// </summary>
public interface SocialControllerInterface
{
	void authorizationFailed();
	void postSuccess();
	void postCanceled();
	void postFailed();
}
