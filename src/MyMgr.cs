/*
 * Gives the game's scripts access to the scene's parts, each looked up by its object's name
 * through GameObject.Find each time the property is read, with nothing cached. A renamed object in
 * the scene therefore makes its property return null rather than fail at start. Several objects
 * are reached through more than one property, one per component kind, such as points for
 * PointsLogic and its TextManager, or changeBtn for OnChangePress and its TextManager.
 */
using UnityEngine;

/// <summary>
/// Finds the scene's parts by their object names, each when asked; null when the scene has none.
/// </summary>
public class MyMgr : MyMono
{
	public PointsLogic points { get { return Find<PointsLogic>("points"); } }
	public Ads ads { get { return Find<Ads>("ads"); } }
	public GameplayLogic gameplay { get { return Find<GameplayLogic>("gameplay"); } }
	public SplashMgr splash { get { return Find<SplashMgr>("splash"); } }
	public ShufflerLogic shuffler { get { return Find<ShufflerLogic>("shuffler"); } }
	/// <summary>
	/// The same "shuffler" object as shuffler, read for its Floating component instead.
	/// </summary>
	public Floating shufflerFloater { get { return Find<Floating>("shuffler"); } }
	public ProgressLogic progress { get { return Find<ProgressLogic>("progress"); } }
	public OnChangePress changeMgr { get { return Find<OnChangePress>("changeBtn"); } }
	public StatsMgr statsMgr { get { return Find<StatsMgr>("stats"); } }
	public LevelMgr levelMgr { get { return Find<LevelMgr>("level"); } }
	public PoofSoundMgr poof { get { return Find<PoofSoundMgr>("poof"); } }
	/// <summary>
	/// Comes from the main camera's object rather than from a name lookup.
	/// </summary>
	public PixelPerfect pixelPerfect { get { return Camera.main.GetComponent<PixelPerfect>(); } }
	public AudioSource click { get { return Find<AudioSource>("click"); } }
	public AudioSource end { get { return Find<AudioSource>("end"); } }
	/// <summary>
	/// Reads this script's own object, unlike the other properties.
	/// </summary>
	public TextManager textManager { get { return this.GetComponent<TextManager>(); } }
	public TextManager highScore { get { return Find<TextManager>("highScore"); } }

	public TextManager playBtn { get { return Find<TextManager>("playBtn"); } }
	public TextManager changeBtn { get { return Find<TextManager>("changeBtn"); } }
	public TextManager scoreBtn { get { return Find<TextManager>("scoreBtn"); } }
	public TextManager rateBtn { get { return Find<TextManager>("rateBtn"); } }
	public TextManager shareBtn { get { return Find<TextManager>("shareBtn"); } }
	public TextManager gamesBtn { get { return Find<TextManager>("gamesBtn"); } }
	public TextManager titleTxt { get { return Find<TextManager>("title"); } }
	public TextManager howTo { get { return Find<TextManager>("howTo"); } }
	public TextManager pointsTxt { get { return Find<TextManager>("points"); } }
	public TextManager progressTxt { get { return Find<TextManager>("progress"); } }
	public TextManager levelUpTxt { get { return Find<TextManager>("levelUp"); } }
	public TextManager gameoverTxt { get { return Find<TextManager>("gameover"); } }
	/// <summary>
	/// Looks up the same "highScore" object and component as highScore.
	/// </summary>
	public TextManager highScoreTxt { get { return Find<TextManager>("highScore"); } }
}
