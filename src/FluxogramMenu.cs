/*
 * Builds the tournament screen for the amateur cup and the world cup. It loads the saved cup into
 * Game, copies its phase into fase, and uses that phase to decide which bracket pages to build and
 * which one to show first. configureElements lays down the shared frame: background, panel, head
 * label, and the QUIT and PLAY buttons. The page builders then size and place their items relative
 * to getDimension(), the rect read after addPanel. Each builder adds images to one numbered page
 * and positions them with MenuLayout passes, where later passes refine the positions set by
 * earlier ones. OnChangePage keeps the head label in step with the page shown, and PLAY hands
 * control to the match scene against the next opponent.
 */
using System ;
using System.Collections ;
using UnityEngine ;

public class FluxogramMenu : Pages
{
	
//****************************************PRIVATE VARIABLES****************|
	private Texture2D _bg		= Resources.Load("GUI/menu/bgs/bg_tournament") as Texture2D;
	private Texture2D _flagNone = Resources.Load("GUI/tournaments/objects/tournament_Flag_none") as Texture2D;
	private Texture2D _icon_player 	= Resources.Load("GUI/menu/icons/icon_player") as Texture2D;
	/// <summary>
	/// Used to switch menus when QUIT or PLAY is clicked.
	/// </summary>
	private MenuManager manager 	= null;
	private UnityEngine.Object[] tex_flagColors;
	private UnityEngine.Object[] tex_flagCountry;
	/// <summary>
	/// A new instance is made on every configureElements call. OnChangePage writes to whichever one
	/// was made last, and does nothing while this field is still null.
	/// </summary>
	private ItemMenu labelHead;
	/// <summary>
	/// Copy of the loaded cup's phase. It decides which pages are built, which page is shown first
	/// and whether PLAY appears.
	/// </summary>
	private int fase;

	/// <summary>
	/// Registers OnChangePage on the base changePage event so the head label follows page changes.
	/// The menu is registered under the name Fluxogram.
	/// </summary>
	public FluxogramMenu(int aIndex, MenuManager aManager, Menu aOwner) : base(aIndex, "Fluxogram", aOwner)
	{		
		changePage+=new Pages.EvtChangeHandler(OnChangePage);
		manager = aManager;		
	}
	
	/// <summary>
	/// Clears every page, reloads the cup for the current mode, builds the frame and then fills the
	/// pages. If the game type is neither mode, fase stays 0, only the frame is built and no page
	/// is added.
	/// </summary>
	public override void OnShowFirstTime()
	{
		clearAllPages();
		fase = 0;
		
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			// A new cup object replaces the one in Game, and Load fills it from saved data before
			// Fase is read.
			Game.amateurCup = new AmateurCup();
			Game.amateurCup.Load();
			fase = Game.amateurCup.Fase;
			// This runs before the early finish below, which builds the elements again, so the
			// PLAY button follows the phase that is shown.
			configureElements();
			// In phase 4, a player who did not reach the semi-finals has the remaining two phases
			// run at once with a fresh five-element score array. fase is then read again, so the
			// pages below follow the finished cup.
			if (fase == 4 && !Game.amateurCup.PassouParaSemiFinal())
			{
				int[] pontuacao = new int[5];
		       	Game.amateurCup.ExecutaFase(pontuacao);
		       	Game.amateurCup.ExecutaFase(pontuacao);
				fase = Game.amateurCup.Fase;
				configureElements();
			}
		}
		else  if(Game.typeGame == Game.TypeGame.tg_world)
		{
			Game.worldCup = new WorldCup();
			Game.worldCup.Load();
			fase = Game.worldCup.Fase;
			configureElements();
			// In the world cup a player who misses the quarter-finals, or loses one, has the
			// phases left run at once, up to the end page.
			if((fase == 4 || fase == 5) && !Game.worldCup.PassouParaQuartasFinal())
			{
				int[] pontuacao = new int[5];
				// The loop stops once Fase reaches 7, the value that selects the end page below.
				// Each ExecutaFase call has to advance Fase for the loop to end.
				while(Game.worldCup.Fase < 7)
					Game.worldCup.ExecutaFase(pontuacao);
				fase = Game.worldCup.Fase;
				configureElements();
			}
		}
		
		// Amateur layout: page 0 holds the group tables, 1 the semi-finals, 2 the final and 3 the
		// end page. Semi-final flags load from phase 4 on and final flags from phase 5 on; earlier
		// phases show placeholders.
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			paginaPrimeiraFase(0);
			paginaSemiFinalAmateur(1, fase > 3);
			paginaFinal(2, fase >=5);
			
			//Verifica qual pagina mostrar inicialmente
			if(fase <= 3)
			{
				// Only in the group stage does page 0 get the next-match strip.
				configureNextGame(0);
				setActivePage(0);
			}
			else if(fase == 4)
			{
				setActivePage(1);
			}
			else if(fase == 5)
			{
				setActivePage(2);
			}
			else if(fase >= 6)	//Venceu a final
			{
				// A phase of 6 or more means the cup is over, so the end page is built only here.
				congratulations(3);
				setActivePage(3);
			}
		}
		else if(Game.typeGame == Game.TypeGame.tg_world)
		{
			// World layout: pages 0 and 1 hold the four group tables (keys 1–2 and 3–4), pages 2
			// and 3 the two halves of the knockout bracket, page 4 the final, and page 5 the end
			// page when fase is 7.
			paginaPrimeiraFase(0);
			paginaPrimeiraFase(1);
			paginaQuartaDeFinalWorld(2, fase, 0);
			paginaQuartaDeFinalWorld(3, fase, 1);
			paginaFinal(4, fase >=6);
			
			//Verifica qual pagina mostrar inicialmente
			if(fase <= 3)
			{
				configureNextGame(0);
				setActivePage(0);
			}
			else if((fase == 4) || (fase == 5))
			{
				// Phases 4 and 5 both open on the first bracket half; the second half is reached
				// by paging.
				setActivePage(2);
			}
			else if(fase == 6)
			{
				setActivePage(4);
			}
			else if(fase == 7)	//Venceu a final
			{
				congratulations(5);
				setActivePage(5);
			}
		}
	}
		
	/// <summary>
	/// Maps the name of the page being shown to the head text. Both world group pages are named
	/// rating, so both read Rating. A name with no match, such as cong, leaves the text unchanged.
	/// </summary>
	public void OnChangePage(int aPage)
	{		
		if(labelHead != null)
		{
			if(Game.typeGame == Game.TypeGame.tg_amateur)
			{
				if(page(aPage).getName().Equals("rating"))
					labelHead.setText("Rating");			
				else if(page(aPage).getName().Equals("quarter"))
					labelHead.setText("Quarter final");
				else if(page(aPage).getName().Equals("quarter2"))
					labelHead.setText("Quarter final 2");
				else if(page(aPage).getName().Equals("semi"))
					labelHead.setText("Semi-Finals");
				else if(page(aPage).getName().Equals("final"))
					labelHead.setText("Final");
			}
			else if(Game.typeGame == Game.TypeGame.tg_world)
			{
				if(page(aPage).getName().Equals("rating"))
					labelHead.setText("Rating");			
				else if(page(aPage).getName().Equals("eliminations1"))
					labelHead.setText("Eliminations 1");
				else if(page(aPage).getName().Equals("eliminations2"))
						labelHead.setText("Eliminations 2");
				else if(page(aPage).getName().Equals("final"))
					labelHead.setText("Final");	
			}
		}
	}
	
	/// <summary>
	/// Clears the menu's own items and builds the frame around the panel. Every position comes from
	/// the panel rect rDimPanel. Both buttons sit just below its bottom edge, QUIT flush with its
	/// left side and PLAY flush with its right.
	/// </summary>
	public void configureElements()
	{
		clearItems();
		Rect rMenu = new Rect();
		
		//BACKGROUND
		ItemMenu bg = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		// Full-screen background, added before everything else.
		rMenu.width = Screen.width;
		rMenu.height = Screen.height;
		rMenu.x = 0;
		rMenu.y = 0;
		bg.configureGUI(rMenu, string.Empty, _bg);
		AddItem(bg);
				
		addPanel();
		Rect rDimPanel = getDimension();		
			
		GUISkin aGuiSkin = MenuUtils.getSkin();
		
		//LABELHEAD
		labelHead = new ItemMenu(ItemMenu.TypeComponent.cp_label, "head");
		rMenu.width = Screen.width;
		rMenu.height = 200;
		rMenu.x = rDimPanel.x;
		// The head label's y is 30% of the panel's top offset, which puts it in the margin above
		// the panel; for example, a panel y of 100 gives 30.
		rMenu.y = rDimPanel.y * 0.3f;
		labelHead.configureGUI(rMenu, string.Empty, aGuiSkin.GetStyle("LabelHead"));
		AddItem(labelHead);
		
		//BUTTON BACK
		ItemMenu btnBack = new ItemMenu(ItemMenu.TypeComponent.cp_button, "back");		
		// A button is 1.5 times the width and twice the height of its measured caption, so a 60x20
		// caption gives a 90x40 button.
		rMenu.height = MenuUtils.calculateFont("QUIT", "Button").y * 2f;
		rMenu.width = MenuUtils.calculateFont("QUIT", "Button").x * 1.5f;
		rMenu.x = rDimPanel.x;
		rMenu.y = rDimPanel.y + rDimPanel.height;
		btnBack.configureGUI(rMenu, aGuiSkin.GetStyle("Button"), "QUIT");
		btnBack.click+=new ItemMenu.EvtClickHandler(OnClickBack);
		AddItem(btnBack);
		
		//BUTTON PLAY
		ItemMenu btnPlay = new ItemMenu(ItemMenu.TypeComponent.cp_button, "play");		
		rMenu.height = MenuUtils.calculateFont("PLAY", "Button").y * 2f;
		rMenu.width = MenuUtils.calculateFont("PLAY", "Button").x * 1.5f;
		// The button's right edge meets the panel's right edge: with a panel x of 100, width 800
		// and button width 90, x is 810.
		rMenu.x = rDimPanel.x + rDimPanel.width - rMenu.width;
		rMenu.y = rDimPanel.y + rDimPanel.height;
		btnPlay.configureGUI(rMenu, aGuiSkin.GetStyle("Button"), "PLAY");
		btnPlay.click+=new ItemMenu.EvtClickHandler(OnClickPlay);		
		
		// PLAY is built but not added once the cup is over: phase 6 in the amateur cup and phase 7
		// in the world cup, the same phases that show the end page.
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			if(fase < 6)	//Nao mostra quando ganhar o campeonato
				AddItem(btnPlay);
		}
		else if(Game.typeGame == Game.TypeGame.tg_world)
		{
			if(fase < 7)	//Nao mostra quando ganhar o campeonato
				AddItem(btnPlay);
		}
	}
	
	/// <summary>
	/// Builds the amateur semi-final page: two pairs of flags facing a central trophy. When aLoad
	/// is false, every flag is the placeholder and the trophy is the empty one. When it is true,
	/// the flags come from the two group result lists and the trophy is gold.
	/// </summary>
	public void paginaSemiFinalAmateur(int aPage, bool aLoad)
	{
		// The page is named semi, which OnChangePage shows as Semi-Finals.
		addPage(aPage, "semi");
		
		MenuLayout menuLayout = new MenuLayout();
		
		// The player's team name, compared with each team shown to decide where the player icon
		// goes.
		string nameTeamPlayer = Team.loadTeam(Game.amateurCup.IdPlayer).Nome;
		
		//TROPHY
		Texture2D texture;
		if(aLoad)
		{
			texture = Resources.Load("GUI/tournaments/objects/trophy_Amateur_gold") as Texture2D;
		}			
		else
		{
			texture = Resources.Load("GUI/tournaments/objects/tornament_Trophy_none") as Texture2D;				
		}
		
		//ARROW
		Texture2D textureArrow = Resources.Load("GUI/tournaments/objects/tournament_Arrow") as Texture2D;
		
		//CALCULATING Rect
		Rect rDimension = new Rect();
		// Flags are square at 10% of the screen height and arrows are 1.55 times as wide; on a
		// 720-pixel screen that is 72x72 and about 112x72.
		rDimension.height = Screen.height * 0.1f;		
		rDimension.width = rDimension.height;
		Rect rDimensionArrow = new Rect(0, 0, rDimension.width * 1.55f, rDimension.height);
		
		// Both lists are read even when aLoad is false. Each entry is a string array whose first
		// element is a team name.
		ArrayList resultadosChave1 = Game.amateurCup.RetornaResultadosChave1();
		ArrayList resultadosChave2 = Game.amateurCup.RetornaResultadosChave2();
		
		//FIRST PAIR (CHAVE 1)
		ItemMenu[] imageTeamFirstPair = new ItemMenu[4];
		imageTeamFirstPair[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(aLoad)
		{
			string[] result = (string[])resultadosChave1[0];
			Texture2D flag = Team.getFlag(result[0]);
			imageTeamFirstPair[0].configureImage(rDimension, string.Empty, flag);
			if(nameTeamPlayer.Equals(result[0]))
			{
				imageTeamFirstPair[0].setOverImage(_icon_player);
			}
		}
		else
		{			
			imageTeamFirstPair[0].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamFirstPair[0]);	
		
		imageTeamFirstPair[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(aLoad)
		{
			string[] result = (string[])resultadosChave2[1];
			Texture2D flag = Resources.Load("Color_flags/" + result[0]) as Texture2D;
			imageTeamFirstPair[1].configureImage(rDimension, string.Empty, flag);
			if(nameTeamPlayer.Equals(result[0]))
			{
				imageTeamFirstPair[1].setOverImage(_icon_player);
			}			
		}
		else
		{			
			imageTeamFirstPair[1].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamFirstPair[1]);	
		
		//ARROW BETWEEN 1 AND 2
		ItemMenu imageArrowFirstLast = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageArrowFirstLast.configureImage(rDimensionArrow, string.Empty, textureArrow);
		page(aPage).AddItem(imageArrowFirstLast);

			
		//SECOND PAIR (CHAVE 2)
		ItemMenu[] imageTeamSecondPair = new ItemMenu[2];
		imageTeamSecondPair[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(aLoad)
		{
			string[] result = (string[])resultadosChave2[0];
			Texture2D flag = Team.getFlag(result[0]);
			imageTeamSecondPair[0].configureImage(rDimension, string.Empty, flag);
			if(nameTeamPlayer.Equals(result[0]))
			{
				imageTeamSecondPair[0].setOverImage(_icon_player);
			}
		}
		else
		{			
			imageTeamSecondPair[0].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamSecondPair[0]);	
		
		imageTeamSecondPair[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(aLoad)
		{
			string[] result = (string[])resultadosChave1[1];
			Texture2D flag = Team.getFlag(result[0]);
			imageTeamSecondPair[1].configureImage(rDimension, string.Empty, flag);
			if(nameTeamPlayer.Equals(result[0]))
			{
				imageTeamSecondPair[1].setOverImage(_icon_player);
			}			
		}
		else
		{						
			imageTeamSecondPair[1].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamSecondPair[1]);	
		
		//ARROW BETWEEN 3 AND 4
		ItemMenu imageArrowLastFirst = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageArrowLastFirst.configureImage(rDimensionArrow, string.Empty, Resources.Load("GUI/tournaments/objects/tournament_Arrow_inv") as Texture2D);
		page(aPage).AddItem(imageArrowLastFirst);
		
		//TROPHY DIMENSION
		Rect rDimensionTrophy = new Rect();
		// Trophy height is half the panel height and its width is 70% of that, so a 400-high panel
		// gives 200x140.
		rDimensionTrophy.height = getDimension().height * 0.5f;
		rDimensionTrophy.width = rDimensionTrophy.height * 0.7f;

		//TROPHY IMAGE
		ItemMenu imageTrophy = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTrophy.configureImage(rDimensionTrophy, string.Empty, texture);
		page(aPage).AddItem(imageTrophy);
		
		//HORIZONTAL LAYOUTS
		//1 PAIR
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamFirstPair[0]);
		menuLayout.Add(imageArrowFirstLast);
		menuLayout.Add(imageTrophy);
		menuLayout.Add(imageArrowLastFirst);
		menuLayout.Add(imageTeamSecondPair[0]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, getDimension());		
		
		
		//VERTICAL LAYOUTS
		//1 PAIR
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamFirstPair[0]);
		menuLayout.Add(imageTeamFirstPair[1]);		
		
		// The vertical pass stacks the pair inside the panel, then the horizontal call moves both
		// flags to the column x set by the row pass.
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamFirstPair[0].getDimension().x);
		
		//2 PAIR
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamSecondPair[0]);
		menuLayout.Add(imageTeamSecondPair[1]);			
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamSecondPair[0].getDimension().x);			
		
		//ARROW BETWEEN IMAGES
		//1
		menuLayout.ClearAll();
		// Each arrow and the trophy are aligned vertically within the panel on their own, one per
		// pass, so each lines up with the stacked pairs.
		menuLayout.Add(imageArrowFirstLast);				
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		
		//2
		menuLayout.ClearAll();
		menuLayout.Add(imageTrophy);		
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		
		//3
		menuLayout.ClearAll();
		menuLayout.Add(imageArrowLastFirst);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
	}
	
	/// <summary>
	/// Scans aTeams from index 0 and returns whichever of the two names appears first, or an empty
	/// string if neither appears. For example, aTeams {"C", "B", "A"} with names A and B gives B.
	/// It is used to find which team of a bracket pair is in a winners list.
	/// </summary>
	public string searchTeamSemiFinal(string aNameTeamA, string aNameTeamB, string[] aTeams)
	{
		string ret = string.Empty;
		for(int i = 0; i < aTeams.Length; i++)
		{
			if(aNameTeamA.Equals(aTeams[i]))
			{
				ret = aNameTeamA;
				break;
			}
			else if(aNameTeamB.Equals(aTeams[i]))
			{
				ret = aNameTeamB;
				break;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Builds one half of the world knockout bracket: four quarter-final flags, the two
	/// semi-finalists they lead to, and the trophy. aIndex picks the half; its teams are
	/// keysQuartas entries aIndex*4 to aIndex*4+3, so index 0 uses entries 0–3 and index 1 uses
	/// entries 4–7.
	/// </summary>
	public void paginaQuartaDeFinalWorld(int aPage, int aFase, int aIndex)
	{
		// Quarter-final flags and the gold trophy show from phase 4 on, and semi-finalist flags
		// from phase 5 on; earlier phases show placeholders.
		bool loadSemiFinal = aFase > 3;
		bool loadFinal = aFase >= 5;
		
		string nomeTimePlayer = Team.loadTeam(Game.worldCup.IdPlayer).Nome;
		ArrayList keysQuartas = Game.worldCup.RetornaTimesQuarta();
		// Holds four nulls unless loadFinal is true, and is only read in that case.
		string[] semiFinals = new string[4];
		if(loadFinal)
		{
			semiFinals = Game.worldCup.RetornaVencedoresQuartas();
		}
				
		// The page is named eliminations1 for aIndex 0 and eliminations2 for aIndex 1, matching
		// OnChangePage.
		addPage(aPage, "eliminations" + (aIndex + 1));
				
		MenuLayout menuLayout = new MenuLayout();
		
		
		//TROPHY
		Texture2D texture;
		if(loadSemiFinal)
		{
			texture = Resources.Load("GUI/tournaments/objects/trophy_world_gold") as Texture2D;
		}			
		else
		{
			texture = Resources.Load("GUI/tournaments/objects/tornament_Trophy_none") as Texture2D;				
		}
		
		//ARROW
		Texture2D textureArrow = Resources.Load("GUI/tournaments/objects/tournament_Arrow") as Texture2D;
		
		//CALCULATING Rect
		Rect rDimension = new Rect();
		rDimension.height = Screen.height * 0.1f;		
		rDimension.width = rDimension.height;
		Rect rDimensionArrow = new Rect(0, 0, rDimension.width * 1.55f, rDimension.height);
		
	   	//FIRST PAIR (CHAVE 1)
        ItemMenu[] imageTeamFirstPair = new ItemMenu[4];
		imageTeamFirstPair[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(loadSemiFinal)
		{			
			string nome = (string)keysQuartas[0 + aIndex * 4];	
			imageTeamFirstPair[0].configureImage(rDimension, string.Empty, Team.getFlag(nome));
			if(nomeTimePlayer.Equals(nome))
			{
				imageTeamFirstPair[0].setOverImage(_icon_player);
			}			
		}
		else
		{
			imageTeamFirstPair[0].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamFirstPair[0]);	
		
		imageTeamFirstPair[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(loadSemiFinal)
		{			
			string nome = (string)keysQuartas[1 + aIndex * 4];		
			imageTeamFirstPair[1].configureImage(rDimension, string.Empty, Team.getFlag(nome));
			if(nomeTimePlayer.Equals(nome))
			{
				imageTeamFirstPair[1].setOverImage(_icon_player);
			}			
		}
		else
		{
			imageTeamFirstPair[1].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamFirstPair[1]);	
		
		imageTeamFirstPair[2] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(loadSemiFinal)
		{
			string nome = (string)keysQuartas[2 + aIndex * 4];		
			imageTeamFirstPair[2].configureImage(rDimension, string.Empty, Team.getFlag(nome));
			if(nomeTimePlayer.Equals(nome))
			{
				imageTeamFirstPair[2].setOverImage(_icon_player);
			}
		}
		else
		{
			imageTeamFirstPair[2].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamFirstPair[2]);
		
		imageTeamFirstPair[3] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(loadSemiFinal)
		{
			string nome = (string)keysQuartas[3 + aIndex * 4];		
			imageTeamFirstPair[3].configureImage(rDimension, string.Empty, Team.getFlag(nome));
			if(nomeTimePlayer.Equals(nome))
			{
				imageTeamFirstPair[3].setOverImage(_icon_player);
			}
		}
		else
		{
			imageTeamFirstPair[3].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamFirstPair[3]);		
		
		//ARROWS
		ItemMenu imageArrowFirst = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageArrowFirst.configureImage(rDimensionArrow, string.Empty, textureArrow);
		page(aPage).AddItem(imageArrowFirst);
		
		ItemMenu imageArrowLast = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageArrowLast.configureImage(rDimensionArrow, string.Empty, textureArrow);
		page(aPage).AddItem(imageArrowLast);
		
		//SEMI
		ItemMenu[] imageTeamSecondPair = new ItemMenu[2];
		imageTeamSecondPair[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(loadFinal)
		{						
			// The upper semi slot takes whichever of quarter entries 0 and 1 is found first among
			// the quarter winners. The lower slot does the same for entries 2 and 3.
			string nomefirstTeam = (string)keysQuartas[0 + aIndex * 4];	
			string nomeSecondTeam = (string)keysQuartas[1 + aIndex * 4];
			string winner = searchTeamSemiFinal(nomefirstTeam, nomeSecondTeam, semiFinals);				
			imageTeamSecondPair[0].configureImage(rDimension, string.Empty, Team.getFlag(winner));
			if(nomeTimePlayer.Equals(winner))
			{
				imageTeamSecondPair[0].setOverImage(_icon_player);
			}			
		}
		else
		{			
			imageTeamSecondPair[0].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamSecondPair[0]);	
		
		imageTeamSecondPair[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		if(loadFinal)
		{	
			string nomefirstTeam = (string)keysQuartas[2 + aIndex * 4];	
			string nomeSecondTeam = (string)keysQuartas[3 + aIndex * 4];
			string winner = searchTeamSemiFinal(nomefirstTeam, nomeSecondTeam, semiFinals);				
			imageTeamSecondPair[1].configureImage(rDimension, string.Empty, Team.getFlag(winner));
			if(nomeTimePlayer.Equals(winner))
			{
				imageTeamSecondPair[1].setOverImage(_icon_player);
			}			
		}
		else
		{	
			imageTeamSecondPair[1].configureImage(rDimension, string.Empty, _flagNone);
		}
		page(aPage).AddItem(imageTeamSecondPair[1]);	
			
		ItemMenu imageArrowSemi = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageArrowSemi.configureImage(rDimensionArrow, string.Empty, textureArrow);
		page(aPage).AddItem(imageArrowSemi);
		
		//TROPHY DIMENSION
		Rect rDimensionTrophy = new Rect();
		rDimensionTrophy.height = getDimension().height * 0.5f;
		rDimensionTrophy.width = rDimensionTrophy.height * 0.7f;

		//TROPHY IMAGE
		ItemMenu imageTrophy = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTrophy.configureImage(rDimensionTrophy, string.Empty, texture);
		page(aPage).AddItem(imageTrophy);
		
		//HORIZONTAL LAYOUTS
		//1 PAIR
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamFirstPair[0]);
		menuLayout.Add(imageArrowFirst);
		menuLayout.Add(imageTeamSecondPair[0]);
		menuLayout.Add(imageArrowSemi);
		menuLayout.Add(imageTrophy);		
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, getDimension());		
		
		
		//VERTICAL LAYOUTS
		//1 PAIR
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamFirstPair[0]);
		menuLayout.Add(imageTeamFirstPair[1]);
		menuLayout.Add(imageTeamFirstPair[2]);
		menuLayout.Add(imageTeamFirstPair[3]);
		
		// The four quarter-final flags are stacked in the panel, then all are set to the column x
		// of the first.
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamFirstPair[0].getDimension().x);
		
		//ARROWS
		menuLayout.ClearAll();
		menuLayout.Add(imageArrowFirst);
		menuLayout.Add(imageArrowLast);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageArrowFirst.getDimension().x);
		
		//2 PAIR
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamSecondPair[0]);
		menuLayout.Add(imageTeamSecondPair[1]);		
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamSecondPair[0].getDimension().x);
		
		//ARROWS VS IMAGES
		menuLayout.ClearAll();
		menuLayout.Add(imageArrowSemi);		
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		
		menuLayout.ClearAll();
		menuLayout.Add(imageTrophy);		
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
	}
		
	/// <summary>
	/// Builds the final page: four flags on a 2x2 grid below the trophy, with each row joined by a
	/// line. Without aLoad all four flags are placeholders. With it, the flags come from the
	/// quarter-final winners in the amateur cup and from the semi-final winners in the world cup.
	/// </summary>
	public void paginaFinal(int aPage, bool aLoad)
	{
		addPage(aPage, "final");
		
		MenuLayout menuLayout = new MenuLayout();
		
		//TROPHY
		Texture2D texture;
		string nomeTimePlayer = string.Empty;
		
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			nomeTimePlayer = Team.loadTeam(Game.amateurCup.IdPlayer).Nome;
		}
		else
		{
			nomeTimePlayer = Team.loadTeam(Game.worldCup.IdPlayer).Nome;
		}
		
		if(aLoad)
		{
			if(Game.typeGame == Game.TypeGame.tg_amateur)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_Amateur_gold") as Texture2D;
			}
			else
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_world_gold") as Texture2D;
			}
		}			
		else
		{
			texture = Resources.Load("GUI/tournaments/objects/tornament_Trophy_none") as Texture2D;				
		}
		//ARROW
		Texture2D textureArrow = Resources.Load("GUI/tournaments/objects/tournament_Line") as Texture2D;
	
	    //SHIRT 2
	    Texture2D[] shirt = new Texture2D[4];
		if(!aLoad)
		{
			shirt[0] = _flagNone;
			shirt[1] = _flagNone;
			shirt[2] = _flagNone;
			shirt[3] = _flagNone;
		}
		else if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			// The reorder puts one pairing on each grid row: shirt[0] and shirt[2] form the top
			// row (results 0 and 1), and shirt[1] and shirt[3] form the bottom row (results 2 and
			// 3).
			string[] result = Game.amateurCup.RetornaVencedoresQuartas();
			shirt[0] = Team.getFlag(result[0]);
			shirt[1] = Team.getFlag(result[2]);
			shirt[2] = Team.getFlag(result[1]);
			shirt[3] = Team.getFlag(result[3]);
		}
		else
		{
			string[] result = Game.worldCup.RetornaVencedoresSemiFinal();
			shirt[0] = Team.getFlag(result[0]);
			shirt[1] = Team.getFlag(result[2]);
			shirt[2] = Team.getFlag(result[1]);
			shirt[3] = Team.getFlag(result[3]);
		}
		
		
		//CALCULATING Rect
		Rect rDimension, rDimensionLines;
		rDimension = new Rect();
		rDimension.height = Screen.height * 0.1f;		
		rDimension.width = rDimension.height;
		// Connecting lines are one flag wide and 5% of that high, so a 72-pixel flag gives a
		// 72x3.6 line.
		rDimensionLines = new Rect(0, 0, rDimension.width, rDimension.width * 0.05f);
		
		//TROPHY RECT
		Rect rDimensionTrophy;
		rDimensionTrophy = new Rect();
		rDimensionTrophy.height = getDimension().height * 0.5f;
		rDimensionTrophy.width = rDimensionTrophy.height * 0.7f;
		
		//TROPHY IMAGE
		ItemMenu imageTrophy = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTrophy.configureImage(rDimensionTrophy, string.Empty, texture);
		page(aPage).AddItem(imageTrophy);
							
		//1 PAIR
		ItemMenu[] imageTeamFirstPair = new ItemMenu[2];		
		imageTeamFirstPair[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTeamFirstPair[0].configureImage(rDimension, string.Empty, shirt[0]);
		// The match is made on the texture's asset name, so the icon appears only when the flag
		// texture carries exactly the player's team name.
		if(nomeTimePlayer.Equals(shirt[0].name))
		{
			imageTeamFirstPair[0].setOverImage(_icon_player);
		}			
		page(aPage).AddItem(imageTeamFirstPair[0]);
						
		imageTeamFirstPair[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTeamFirstPair[1].configureImage(rDimension, string.Empty, shirt[1]);
		if(nomeTimePlayer.Equals(shirt[1].name))
		{
			imageTeamFirstPair[1].setOverImage(_icon_player);
		}
		page(aPage).AddItem(imageTeamFirstPair[1]);
					
		//1 LINES
		ItemMenu[] imageLines = new ItemMenu[2];
		imageLines[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageLines[0].configureImage(rDimensionLines, string.Empty, textureArrow);
		page(aPage).AddItem(imageLines[0]);
		imageLines[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageLines[1].configureImage(rDimensionLines, string.Empty, textureArrow);
		page(aPage).AddItem(imageLines[1]);
		
		//2 PAIR
		ItemMenu[] imageTeamSecondPair = new ItemMenu[2];
		imageTeamSecondPair[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTeamSecondPair[0].configureImage(rDimension, string.Empty, shirt[2]);
		if(nomeTimePlayer.Equals(shirt[2].name))
		{
			imageTeamSecondPair[0].setOverImage(_icon_player);
		}			
		page(aPage).AddItem(imageTeamSecondPair[0]);
						
		imageTeamSecondPair[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTeamSecondPair[1].configureImage(rDimension, string.Empty, shirt[3]);
		if(nomeTimePlayer.Equals(shirt[3].name))
		{
			imageTeamSecondPair[1].setOverImage(_icon_player);
		}
		page(aPage).AddItem(imageTeamSecondPair[1]);
			
		// imageDummy is never added to the page. It is an invisible box, half the panel wide and
		// the panel's full height, placed once with ta_both and then used as the frame for the
		// trophy, the grid and the lines.
		ItemMenu imageDummy = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageDummy.configureImage(new Rect(0, 0, getDimension().width * 0.5f, getDimension().height), string.Empty, null);
		
		//VERTICAL LAYOUTS
		//1
		menuLayout.ClearAll();
		menuLayout.Add(imageDummy);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_both, getDimension());
		
		//IMAGES
		//1
		menuLayout.ClearAll();
		menuLayout.Add(imageTrophy);

		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageDummy.getDimension());
		
		//2
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamFirstPair[0]);
		menuLayout.Add(imageLines[0]);
		menuLayout.Add(imageTeamSecondPair[0]);
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageDummy.getDimension());
		
		//3
		menuLayout.ClearAll();
		// Stacking the trophy, top-left flag and bottom-left flag inside the box sets the rows.
		// The next passes copy the left column's x and each row's y to the right-hand flags.
		menuLayout.Add(imageTrophy);
		menuLayout.Add(imageTeamFirstPair[0]);
		menuLayout.Add(imageTeamFirstPair[1]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, imageDummy.getDimension());
		
		//4
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamFirstPair[1]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamFirstPair[0].getDimension().x);
		
		//5
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamSecondPair[1]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamSecondPair[0].getDimension().x);
		
		//6
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamSecondPair[0]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, imageTeamFirstPair[0].getDimension().y);
		
		//7
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamSecondPair[1]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, imageTeamFirstPair[1].getDimension().y);
		
		//LINES
		//1
		menuLayout.ClearAll();
		// Each line is aligned horizontally within the box and vertically against its row's left
		// flag, so it sits level with that row.
		menuLayout.Add(imageLines[0]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageDummy.getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, imageTeamFirstPair[0].getDimension());
		
		//2
		menuLayout.ClearAll();
		menuLayout.Add(imageLines[1]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageDummy.getDimension());
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, imageTeamFirstPair[1].getDimension());
	}

	/// <summary>
	/// Builds one group-stage page with two tables of four teams side by side; each row is a flag
	/// and a label holding four result columns. The amateur cup always uses keys 1 and 2, while the
	/// world cup uses keys 1 and 2 on page 0 and keys 3 and 4 on any other page. Each key list
	/// needs at least four entries, each an array of at least five strings: the name and then four
	/// values.
	/// </summary>
	public void paginaPrimeiraFase(int aPage)
	{		
		bool isAmateur = Game.typeGame == Game.TypeGame.tg_amateur;
		
		string nomeTimePlayer = string.Empty;
		if(isAmateur)
		{
			 nomeTimePlayer = Team.loadTeam(Game.amateurCup.IdPlayer).Nome;
		}
		else
		{
			nomeTimePlayer = Team.loadTeam(Game.worldCup.IdPlayer).Nome;
		}
		
		//Resultados das chaves classificatorias
		ArrayList resultadosChaves1 = null;
		ArrayList resultadosChaves2 = null;
		if(isAmateur)
		{
			resultadosChaves1 = Game.amateurCup.RetornaResultadosChave1();
			resultadosChaves2 = Game.amateurCup.RetornaResultadosChave2();
		}
		else
		{
			if(aPage == 0)
			{
				resultadosChaves1 = Game.worldCup.RetornaResultadosChave1();
				resultadosChaves2 = Game.worldCup.RetornaResultadosChave2();
			}
			else
			{
				resultadosChaves1 = Game.worldCup.RetornaResultadosChave3();
				resultadosChaves2 = Game.worldCup.RetornaResultadosChave4();
			}
		}
		
		// Every group page is named rating, whatever its index.
		addPage(aPage, "rating");
		
		MenuLayout menuLayout = new MenuLayout();
		
		//Line of the panel
		Texture2D textureLine = Resources.Load("GUI/tournaments/objects/tournament_Line_panel") as Texture2D;
		
		//TEAMS IMAGES
		ItemMenu[] imageTeamLeft = new ItemMenu[4];
		ItemMenu[] imageTeamRight = new ItemMenu[4];
		ItemMenu[] labelTeamLeft = new ItemMenu[4];
		ItemMenu[] labelTeamRight = new ItemMenu[4];
		
		ItemMenu[] imageLine = new ItemMenu[2];

		// panel is only a layout frame and is never added to the page. It is 80% of the panel's
		// width and half its height, and is placed by the ta_both pass below.
		ItemMenu panel = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		panel.setDimension(0, 0, getDimension().width * 0.8f, getDimension().height * 0.5f);
		
		//LABELS PANEL
		
		//OBTEM O TAMANHO DA FONTE
		float tamFlag 	  = panel.getDimension().height / 4;
		// Sample text with the row's tab pattern, measured to size every row label. The header
		// uses doubled tabs on screens narrower than 800 pixels.
		string sTextLabel = "00t\t00\t\t00\t\t00";
		string sTextHead  = "PF\tGP\tSD\tPD";
		if(Screen.width < 800)
		{
			sTextHead = "PF\t\tGP\t\tSD\t\tPD";
		}
		Vector2 fontTeam  = MenuUtils.calculateFont(sTextLabel, "LabelText");
		Vector2 fontHead  = MenuUtils.calculateFont(sTextHead, "LabelText");
		float   widthLabelTeam = MenuUtils.calculateFont(sTextLabel, "LabelText").x;
		
		// The two stripe items are added before any flag or label. Their rect and colour are set
		// only after layout, once the row positions are known.
		imageLine[0] = new ItemMenu(ItemMenu.TypeComponent.cp_image_color, string.Empty);
		page(aPage).AddItem(imageLine[0]);
		imageLine[1] = new ItemMenu(ItemMenu.TypeComponent.cp_image_color, string.Empty);
		page(aPage).AddItem(imageLine[1]);
		
		//TEAMS
		for(int i = 0; i < labelTeamLeft.Length; i++)
		{
			string[] resultado = (string[])resultadosChaves1[i];
			string nomeTime = resultado[0];
			Texture2D flag;
			if(isAmateur)
				flag = Team.getFlag(nomeTime);
			else
				flag = Team.getFlag(nomeTime);
			// The four values are joined with double tabs, in the order of the PF GP SD PD header.
			string textTeam = resultado[1] + "\t\t" + resultado[2] + "\t\t" + resultado[3] + "\t\t" + resultado[4];
			imageTeamLeft[i] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
			imageTeamLeft[i].configureImage(new Rect(0, 0, tamFlag, tamFlag), string.Empty, flag);
			if(nomeTimePlayer.Equals(nomeTime))
			{
				imageTeamLeft[i].setOverImage(_icon_player);
			}			
			page(aPage).AddItem(imageTeamLeft[i]);
			
			labelTeamLeft[i] = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
			labelTeamLeft[i].configureGUI(new Rect(0, 0, widthLabelTeam, fontTeam.y), textTeam, MenuUtils.getSkin().GetStyle("LabelText"));
			page(aPage).AddItem(labelTeamLeft[i]);
		}
		
		//TEAMS RIGHT
		for(int i = 0; i < labelTeamRight.Length; i++)
		{
			string[] resultado = (string[])resultadosChaves2[i];
			string nomeTime = resultado[0];
			Texture2D flag;
			if(isAmateur)
				flag = Team.getFlag(nomeTime);
			else
				flag = Team.getFlag(nomeTime);
			string textTeam = resultado[1] + "\t\t" + resultado[2] + "\t\t" + resultado[3] + "\t\t" + resultado[4];
			imageTeamRight[i] = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
			imageTeamRight[i].configureImage(new Rect(0, 0, tamFlag, tamFlag), string.Empty, flag);
			if(nomeTimePlayer.Equals(nomeTime))
			{
				imageTeamRight[i].setOverImage(_icon_player);
			}
			page(aPage).AddItem(imageTeamRight[i]);
			
			labelTeamRight[i] = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
			labelTeamRight[i].configureGUI(new Rect(0, 0, widthLabelTeam, fontTeam.y), textTeam, MenuUtils.getSkin().GetStyle("LabelText"));
			page(aPage).AddItem(labelTeamRight[i]);
		}
		
		// The frame is placed first because every later pass uses its rect.
		menuLayout.ClearAll();
		menuLayout.Add(panel);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_both, getDimension());
		
		// The pass over the first row sets the x of the four columns: left flags, left labels,
		// right flags and right labels.
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamLeft[0]);
		menuLayout.Add(labelTeamLeft[0]);
		menuLayout.Add(imageTeamRight[0]);
		menuLayout.Add(labelTeamRight[0]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, panel.getDimension());
		
		// The left flags take the x of the first one, then are stacked down the frame.
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamLeft[0]);
		menuLayout.Add(imageTeamLeft[1]);
		menuLayout.Add(imageTeamLeft[2]);
		menuLayout.Add(imageTeamLeft[3]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamLeft[0].getDimension().x);
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, panel.getDimension());
		
		menuLayout.ClearAll();
		menuLayout.Add(imageTeamRight[0]);
		menuLayout.Add(imageTeamRight[1]);
		menuLayout.Add(imageTeamRight[2]);
		menuLayout.Add(imageTeamRight[3]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, imageTeamRight[0].getDimension().x);
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, panel.getDimension());
		
		// Each label is aligned alone against a rect that holds only its flag's y and height,
		// which puts it on that flag's row.
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamLeft[0]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamLeft[0].getDimension().y, 0, imageTeamLeft[0].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamLeft[1]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamLeft[1].getDimension().y, 0, imageTeamLeft[1].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamLeft[2]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamLeft[2].getDimension().y, 0, imageTeamLeft[2].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamLeft[3]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamLeft[3].getDimension().y, 0, imageTeamLeft[3].getDimension().height));

		// All four left labels then take the x of the first label.
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamLeft[0]);
		menuLayout.Add(labelTeamLeft[1]);
		menuLayout.Add(labelTeamLeft[2]);
		menuLayout.Add(labelTeamLeft[3]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, labelTeamLeft[0].getDimension().x);
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamRight[0]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamRight[0].getDimension().y, 0, imageTeamRight[0].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamRight[1]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamRight[1].getDimension().y, 0, imageTeamRight[1].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamRight[2]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamRight[2].getDimension().y, 0, imageTeamRight[2].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamRight[3]);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, new Rect(0, imageTeamRight[3].getDimension().y, 0, imageTeamRight[3].getDimension().height));
		
		menuLayout.ClearAll();
		menuLayout.Add(labelTeamRight[0]);
		menuLayout.Add(labelTeamRight[1]);
		menuLayout.Add(labelTeamRight[2]);
		menuLayout.Add(labelTeamRight[3]);

		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, labelTeamRight[0].getDimension().x);
		
		// Rows 0 and 2 get a white stripe at 20% alpha, the frame's full width and one row high,
		// giving alternating bands.
		Color colorLine = new Color(1, 1, 1, 0.2f);
		imageLine[0].configureGUI(new Rect(panel.getDimension().x, imageTeamLeft[0].getDimension().y, panel.getDimension().width, tamFlag), textureLine, colorLine);
		imageLine[1].configureGUI(new Rect(panel.getDimension().x, imageTeamLeft[2].getDimension().y, panel.getDimension().width, tamFlag), textureLine, colorLine);
		
		// The header labels start at the x of each table's labels.
		ItemMenu labelHeadLeft = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		labelHeadLeft.configureGUI(new Rect(labelTeamLeft[0].getDimension().x, 0, fontHead.x, fontHead.y), sTextHead, MenuUtils.getSkin().GetStyle("LabelText"));
		page(aPage).AddItem(labelHeadLeft);
		ItemMenu labelHeadRight = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		labelHeadRight.configureGUI(new Rect(labelTeamRight[0].getDimension().x, 0, fontHead.x, fontHead.y), sTextHead, MenuUtils.getSkin().GetStyle("LabelText"));
		page(aPage).AddItem(labelHeadRight);
		
		menuLayout.ClearAll();
		menuLayout.Add(labelHeadLeft);
		menuLayout.Add(labelHeadRight);

		// The headers are raised one row height above the first row of labels.
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, labelTeamLeft[0].getDimension().y - tamFlag);
	}
	
	/// <summary>
	/// Adds the next-match strip to a page: the player's flag with the player icon, a Vs label, and
	/// the flag of the opponent given by the cup's retornaAdversario.
	/// </summary>
	public void configureNextGame(int aPage)
	{
		Texture2D textureTeamPlayer, textureTeamCpu;
		
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			textureTeamPlayer = Team.getFlag(Game.getPlayerTeam().Nome);
			textureTeamCpu = Team.getFlag(Game.amateurCup.retornaAdversario().Nome);			
		}
		else
		{
			textureTeamPlayer = Team.getFlag(Game.getPlayerTeam().Nome);
			textureTeamCpu = Team.getFlag(Game.worldCup.retornaAdversario().Nome);
		}
		
		
		// Flags in this strip are an eighth of the panel height.
		float tamFlag = getDimension().height / 8;
		Rect rDimensionFlag = new Rect(0, 0, tamFlag, tamFlag);
		
		ItemMenu imageTeamPlayer = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTeamPlayer.configureImage(rDimensionFlag, string.Empty, textureTeamPlayer);
		imageTeamPlayer.setOverImage(_icon_player);
		page(aPage).AddItem(imageTeamPlayer);
		
		ItemMenu imageTeamCpu = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageTeamCpu.configureImage(rDimensionFlag, string.Empty, textureTeamCpu);
		page(aPage).AddItem(imageTeamCpu);
		
		ItemMenu vs = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		Vector2 fSize = MenuUtils.calculateFont("   Vs   ", "LabelHead");
		vs.configureGUI(new Rect(0, 0, fSize.x, fSize.y), MenuUtils.getSkin().GetStyle("LabelHead"), "   Vs   ");
		page(aPage).AddItem(vs);
		
		// The strip box is a quarter of the panel wide, starts an eighth of the panel width left
		// of its centre, and is two flags high along the panel's bottom. Example: a panel of (100,
		// 50, 800, 400) gives 50-pixel flags and a box of (400, 350, 200, 100).
		Rect rLayout = new Rect(getDimension().x + getDimension().width / 2 - getDimension().width / 8, getDimension().y + getDimension().height - tamFlag * 2, getDimension().width / 4, tamFlag * 2);
		MenuLayout menuLayout = new MenuLayout();
		menuLayout.Add(imageTeamPlayer);
		menuLayout.Add(vs);
		menuLayout.Add(imageTeamCpu);
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, rLayout);
		// Each item is then placed vertically from the box's base, one call per item.
		MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, imageTeamPlayer, rLayout);
		MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, imageTeamCpu, rLayout);
		MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, vs, rLayout);
	}

	/// <summary>
	/// Builds the end page from the player's rank in Elimination1. Rank 4, or -1 when neither mode
	/// applies, gives GAME OVER with no trophy. Ranks 1 to 3 give a gold, silver or bronze trophy,
	/// and any other rank keeps the empty trophy under CONGRATULATIONS.
	/// </summary>
	public void congratulations(int aPage)
	{
		int classificacao = -1;
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			classificacao = Game.amateurCup.Elimination1.RetornaClassificaoPlayer();
		}
		else if(Game.typeGame == Game.TypeGame.tg_world)
		{
			classificacao = Game.worldCup.Elimination1.RetornaClassificaoPlayer();
		}
		
		string textFinal = "CONGRATULATIONS!";
		bool isGameOver = classificacao == 4 || classificacao == -1;
		if(isGameOver)
		{
			textFinal = "GAME OVER!";
		}
		
		addPage(aPage, "cong");
		
		//TROPHY
		Texture2D texture = Resources.Load("GUI/tournaments/objects/tornament_Trophy_none") as Texture2D;
		
		if(!isGameOver && Game.typeGame == Game.TypeGame.tg_amateur)
		{
			if(classificacao == 1)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_Amateur_gold") as Texture2D;
			}
			else if(classificacao == 2)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_Amateur_silver") as Texture2D;
			}	
			else if(classificacao == 3)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_Amateur_bronze") as Texture2D;
			}
		}
		else if(!isGameOver && Game.typeGame == Game.TypeGame.tg_world)
		{
			if(classificacao == 1)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_World_gold") as Texture2D;
			}
			else if(classificacao == 2)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_World_silver") as Texture2D;
			}	
			else if(classificacao == 3)
			{
				texture = Resources.Load("GUI/tournaments/objects/trophy_World_bronze") as Texture2D;
			}
		}
		
		ItemMenu imageTrophy = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		// The trophy box is half the panel height wide and 70% of it high; a 400-high panel gives
		// 200x280.
		imageTrophy.configureImage(new Rect(0, 0, getDimension().height * 0.5f, getDimension().height * 0.7f), string.Empty, texture);
		if(!isGameOver)
			page(aPage).AddItem(imageTrophy);
				
		GUIStyle styleLabelFinal = MenuUtils.getSkin().GetStyle("LabelBig");
		ItemMenu labelFinal = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		Vector2 font = MenuUtils.calculateFont(textFinal, "LabelBig");
		labelFinal.configureGUI(new Rect(0, 0, font.x, font.y), textFinal, styleLabelFinal);
		page(aPage).AddItem(labelFinal);
		
		MenuLayout menuLayout = new MenuLayout();
		
		if(!isGameOver)
			menuLayout.Add(imageTrophy);
		
		menuLayout.Add(labelFinal);
		
		// The row pass spreads trophy and text across the panel, or places the text alone on GAME
		// OVER. Each item is then aligned vertically on its own.
		menuLayout.Align(MenuLayout.TypeAlign.ta_horizontal, getDimension());
		
		if(!isGameOver)
		{
			menuLayout.ClearAll();
			menuLayout.Add(imageTrophy);
			menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
		}
		
		menuLayout.ClearAll();
		menuLayout.Add(labelFinal);
		
		menuLayout.Align(MenuLayout.TypeAlign.ta_vertical, getDimension());
	}
	
	/// <summary>
	/// QUIT returns to the initial menu and passes no source menu.
	/// </summary>
	public void OnClickBack(string aEvent)
	{
		manager.setIndexMenuCurrent(null, MenuManager.MenuName.mn_inicial);
	}
	
	/// <summary>
	/// PLAY sets the CPU team to the next opponent, forces a garbage collection, switches to the
	/// loading menu and loads the scene named by the cup's Cenario.
	/// </summary>
	public void OnClickPlay(string aEvent)
	{
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			Game.setCpuTeam(Game.amateurCup.retornaAdversario().Nome);
			System.GC.Collect();
			manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_loading);
			// Ad calls happen only in the lite build, and only in the amateur branch: small
			// screens hide the ads and other screens call changeAds.
			if(Global.isVersionLite)
			{
				if(Global.isSmallScreen)
				{
					hideAds();
				}
				else
				{
					changeAds();
				}				
			}
			Application.LoadLevel(Game.amateurCup.Cenario);	
		}
		//CHANGE WORLD
		else if(Game.typeGame == Game.TypeGame.tg_world)
		{
			Game.setCpuTeam(Game.worldCup.retornaAdversario().Nome);
			System.GC.Collect();
			manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_loading);
			Application.LoadLevel(Game.worldCup.Cenario);	
		}
	}
		
	public void OnButtonEvents(string aEvent)
	{
		
	}
	
	/// <summary>
	/// Reaches the current Android activity through Unity's UnityPlayer class and calls its
	/// changeSide method with 2. The cast makes the argument a Java long, and the activity must
	/// provide that method.
	/// </summary>
	private void changeAds()
	{
		//Obtain an instance of the class AndroidJavaClass. 
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
		//Retrieve the static field "currentActivity". 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");	
	   
		jo.Call("changeSide", (long)2);
	}
	
	/// <summary>
	/// Takes the same route as changeAds, but calls the activity's hideAds method with no
	/// arguments.
	/// </summary>
	private void hideAds()
	{
		//Obtain an instance of the class AndroidJavaClass. 
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
		//Retrieve the static field "currentActivity". 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");	
	   
		jo.Call("hideAds");
	}
}
