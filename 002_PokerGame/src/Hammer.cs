/*
 * Plays the hammer attack from one player to another. The hammer jumps beside the attacker, turns
 * to face the target and flies on a curved path to the target's second card while spinning. It
 * then settles beside the target with glow pulses and finally hides its glows. Each timed step is
 * scheduled with DOLocalMoveX to the hammer image's current x, which moves nothing and only fires
 * OnComplete after the given delay. onHammerClick plays a click sound, opens the force-show popup
 * and tracks the click. It reads playerView2, which only showHammerAnimation sets.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Hammer : MonoBehaviour
{

	public Image hammerYellowGlow;
	public Image hammerBlueGlow;
	public Image hammerImage;
	private PlayerView playerView2;
	private int rotationfix = 0;

	/// <summary>
	/// After the initial delay, times are relative to its end. Blue pulses start at 0 and the
	/// flight runs from 0.15 to 2.15 s. A yellow pulse and the target's hit animation start at 2.0
	/// s. The settle move runs from 2.4 to 2.9 s, three blue pulses start at 2.9 s, and at 4.4 s
	/// the glows are hidden while the hammer image stays visible. faceTarget must run first because
	/// the later calls read rotationfix when they build their tweens.
	/// </summary>
	public void showHammerAnimation(PlayerView p1, PlayerView p2, float delay)
	{
		playerView2 = p2;
		hammerImage.transform.DOLocalMoveX(hammerImage.transform.localPosition.x, delay).OnComplete(() =>
		{
			Vector3 location = p1.transform.position;
			location.x += 40.0f;
			transform.gameObject.transform.position = location;
			faceTarget(p1, p2);
			glowAnimation(p1, p2, false, 2, 0);
			translateAndRotate(p1, p2, .15f);
			glowAnimation(p1, p2, true, 1, 2);
			postRotationTranslate(p1, p2, 2.4f);
			glowAnimation(p1, p2, false, 3, 2.9f);
			kill(4.4f, false);
		});
	}

	/// <summary>
	/// If the target card is left of the hammer's start point (attacker x plus 40), the hammer is
	/// turned 180 degrees about y to mirror it; otherwise it is not turned.
	/// </summary>
	private void faceTarget(PlayerView p1, PlayerView p2)
	{
		Vector3 location = p1.transform.position;
		location.x += 40.0f;
		if (p2.handCards.cardFront[1].transform.position.x < location.x)
		{
			rotationfix = 180;
		}
		else
		{
			rotationfix = 0;
		}
		this.gameObject.transform.localRotation = Quaternion.Euler(0, rotationfix, 0);
	}

	/// <summary>
	/// The path goes through one control point from getCurvePoint to the card, as a Catmull-Rom
	/// curve. At the same time the z rotation winds to -1130 degrees, a little over three turns,
	/// with FastBeyond360 so every turn plays. InCubic easing makes the spin and flight speed up
	/// toward the card. The whoosh sound plays one second after the flight starts.
	/// </summary>
	private void translateAndRotate(PlayerView p1, PlayerView p2, float delay)
	{
		float durationSec = 2;
		Vector3 location = p1.transform.position;
		Vector3 destination = p2.handCards.cardFront[1].transform.position;
		Vector3[] path = new Vector3[2];
		Vector2 curvePoint = getCurvePoint(new Vector2(location.x, location.y), new Vector2(destination.x, destination.y));
		path[0] = new Vector3(curvePoint.x, curvePoint.y, 0);

		path[1] = destination;
		var seq = DOTween.Sequence();
		var tween1 =
			this.gameObject.transform.DOPath(path, durationSec, PathType.CatmullRom, PathMode.Ignore, 10);
		seq.Append(tween1);
		var tween2 =
			this.gameObject.transform.DORotate(new Vector3(0, rotationfix, -1130), durationSec, RotateMode.FastBeyond360);
		seq.Insert(0, tween2);
		seq.SetDelay(delay);
		seq.SetEase(Ease.InCubic);

		hammerImage.transform.DOLocalMoveX(hammerImage.transform.localPosition.x, delay + 1.0f).OnComplete(() =>
		{
			AudioPlayer.instance.playSound(AudioPlayer.instance.HAMMER_WOOSH_SOUND);
		});
	}

	/// <summary>
	/// Returns a point offset from the midpoint, along the perpendicular, by half the line's length
	/// capped at 150. In the general case the offset goes toward higher y. For start (0,0) and end
	/// (200,0) the perpendicular slope is infinite, so the centre point is (100,200) and the result
	/// is (100,100). For (0,0) and (0,400) the slope becomes 0, the distance is capped at 150, the
	/// centre point is (300,200) and the result is (150,200).
	/// </summary>
	Vector2 getCurvePoint(Vector2 startPoint, Vector2 endPoint)
	{
		Vector2 point = getValueOnALine(startPoint, endPoint, .5f);
		// If the two points share a y value, the slope is 0 and this negative reciprocal becomes
		// infinite. If they share an x value, this slope is 0. Both are placed by hand below.
		float slope = -(1 / getSlope(startPoint, endPoint));
		float yIntercept = point.y - slope * point.x;

		//find the distance between endpoint and midpoint on the given line.
		float distance = getDistance(startPoint, endPoint) * .5f; //for half of the length of the curve
		if (distance > 150)
			distance = 150;
		Vector2 centerPoint = new Vector2();
		centerPoint.y = point.y + distance * 2;
		centerPoint.x = float.IsInfinity(slope) ? point.x : (centerPoint.y - yIntercept) / slope;
		if (slope == 0)
			centerPoint = new Vector2(point.x + distance * 2, point.y);

		//get the distance between mid point and center point on new line. this distance will be the radius of the circle
		float newDistance = getDistance(point, centerPoint);
		//calculate per of the radius
		float percentOnNewLine = distance / newDistance;

		return getValueOnALine(point, centerPoint, percentOnNewLine);
	}

	//give the start point and endpoint of the line and percentage on the line to get the point that is on the percentage.
	Vector2 getValueOnALine(Vector2 startPoint, Vector2 endPoint, float percentOnLine)
	{
		Vector2 returnPoint = new Vector2();
		returnPoint.x = startPoint.x + (endPoint.x - startPoint.x) * percentOnLine;
		returnPoint.y = startPoint.y + (endPoint.y - startPoint.y) * percentOnLine;
		return returnPoint;
	}

	//gets the distance between the two given points.
	float getDistance(Vector2 startPoint, Vector2 endPoint)
	{
		return Mathf.Sqrt((Mathf.Pow(startPoint.x - endPoint.x, 2) + Mathf.Pow(startPoint.y - endPoint.y, 2)));
	}

	//returns the slope of the given line
	float getSlope(Vector2 startPoint, Vector2 endPoint)
	{
		return (startPoint.y - endPoint.y) / (startPoint.x - endPoint.x);
	}

	/// <summary>
	/// Chairs numbered 2 and above put the hammer at (-60,-20) in the target's local space, and
	/// lower chairs at (60,-20). The hammer ends tilted 20 degrees while keeping its facing yaw.
	/// </summary>
	private void postRotationTranslate(PlayerView p1, PlayerView p2, float delay)
	{
		float durationSec = .5f;
		Vector3 endpoint;
		if (p2.chairNumber >= 2)
		{
			endpoint = p2.transform.TransformPoint(new Vector3(-60, -20));
		}
		else
		{
			endpoint = p2.transform.TransformPoint(new Vector3(60, -20));
		}
		int angle = 20;

		var seq2 = DOTween.Sequence();
		var tween1 =
			this.gameObject.transform.DOMove(endpoint, durationSec);
		seq2.Append(tween1);
		var tween2 =
			this.gameObject.transform.DORotate(new Vector3(0, rotationfix, angle), durationSec, RotateMode.Fast);
		seq2.Insert(0, tween2);
		seq2.SetDelay(delay);
	}

	/// <summary>
	/// The glow is made fully transparent at once, and both images are activated at call time
	/// rather than after the delay. Each pulse fades the glow in while scaling the hammer to 1.2,
	/// then back. count * 2 yoyo loops give count full pulses, each ending transparent at normal
	/// scale. A blue pulse takes 0.4 s and a yellow one 0.2 s. Only a yellow glow triggers the
	/// target's hit animation, when its pulses begin.
	/// </summary>
	private void glowAnimation(PlayerView p1, PlayerView p2, bool isYellow, int count, float delay)
	{
		Color glowOnColor;
		float glowDuration = .2f;
		if (isYellow)
		{
			glowDuration = .1f;

		}
		Image imageToGlow = hammerBlueGlow;
		if (isYellow)
		{
			imageToGlow = hammerYellowGlow;
		}
		hammerImage.gameObject.SetActive(true);
		imageToGlow.gameObject.SetActive(true);
		glowOnColor = new Color();
		glowOnColor.r = 1.0f;
		glowOnColor.g = 1.0f;
		glowOnColor.b = 1.0f;
		glowOnColor.a = 1.0f;
		Color glowOffColor = new Color();
		glowOffColor.r = 1.0f;
		glowOffColor.g = 1.0f;
		glowOffColor.b = 1.0f;
		glowOffColor.a = 0.0f;
		imageToGlow.color = glowOffColor;
		hammerImage.transform.DOLocalMoveX(hammerImage.transform.localPosition.x, delay).OnComplete(() =>
		{
			var seq1 = DOTween.Sequence();
			var tween1 =
				DOTween.To(() => imageToGlow.color, x => imageToGlow.color = x, glowOnColor, glowDuration);
			seq1.Append(tween1);
			var tween2 =
				this.gameObject.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), glowDuration);
			seq1.Insert(0, tween2);
			seq1.SetLoops(count * 2, LoopType.Yoyo);
			if (isYellow)
			{
				p2.showHammerHitAnimation(0);
			}
		});
	}

	/// <summary>
	/// The popup opens only when AudioPlayer.instance exists. St1 is the table id and game number
	/// joined by "_" when a table message is available, otherwise empty, and the value is the
	/// target's chair number.
	/// </summary>
	public void onHammerClick()
	{
		if (AudioPlayer.instance)
		{
			AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
		}
		if (AudioPlayer.instance)
		{
			ActionCards.Instance.showPopup("pTypeForceShow");
		}
		TrackingData trackingData = TrackingData.Instance;
		string st1 = string.Empty;
		TeenpattiMessage.TableInfo socketMessage = GameData.Instance.getSocketMessage<TeenpattiMessage.TableInfo>();
		if (socketMessage != null)
		{
			st1 = socketMessage.tableID + "_" + GameParentController.Instance.getGameNumber();
		}
		trackingData.setSt1(st1);
		trackingData.setSt2(string.Empty);
		trackingData.setSt3(string.Empty);
		trackingData.setName("ForceIcon");
		trackingData.setValue(playerView2.chairNumber.ToString());
		TrackingUtility.getInstance().trackAction(trackingData);
	}

	private void kill(float delay, bool allclear)
	{
		hammerImage.transform.DOLocalMoveX(hammerImage.transform.localPosition.x, delay).OnComplete(() =>
		{
			removeHammer(allclear);
		});
	}

	/// <summary>
	/// Glows are always hidden, and the hammer image is also hidden only when allClear is true.
	/// </summary>
	public void removeHammer(bool allClear = true)
	{
		hammerYellowGlow.gameObject.SetActive(false);
		hammerBlueGlow.gameObject.SetActive(false);
		if (allClear)
		{
			hammerImage.gameObject.SetActive(false);
		}
	}
}
