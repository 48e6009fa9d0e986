/*
 * Runs an eight-team amateur cup as a sequence of phases and keeps its state in encrypted files
 * under the AmateurCup folder. Create wipes that folder, shuffles the teams into two four-team
 * groups (RunPoint1 and RunPoint2) and saves the cup record. Load restores the record and both
 * groups from disk. Each ExecutaFase call plays the current phase: phases 1 to 3 are played in the
 * groups, the knockout stage (Elimination1) is set up at the end of phase 3 and played from phase
 * 4 on. It then advances Fase and rewrites the record. The query methods read either the groups in
 * memory or the files the last phase left behind.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Security.Cryptography;
using UnityEngine;

public class AmateurCup
{
	public string CaminhoCup = Global.rootTournaments +"AmateurCup/";
 
    //esse embutidos nas classes(RunPoint4 e Elimination1) indica a pasta onde deve esta as informaçoes da fase.
	public String CaminhoRunPoint1 = Global.rootTournaments +"AmateurCup/RunPoint1/";
	public String CaminhoRunPoint2 = Global.rootTournaments +"AmateurCup/RunPoint2/";
	public String CaminhoElimination = Global.rootTournaments +"AmateurCup/Elimination/";
	
	/// <summary>
	/// Filled by LoadTimes; slots 0-3 form the first group and slots 4-7 the second.
	/// </summary>
	public TimeDados[] ListaTime    = new TimeDados[ 8 ]; //todos times envolvidos
	public GameConfig ConfigCup     = new GameConfig(0,0);
	public RunPoint4 RunPoint1      = new RunPoint4();
	public RunPoint4 RunPoint2      = new RunPoint4();
	public Elimination Elimination1 = new Elimination();
	
    public byte IdPlayer        { get; set;}
	public byte Fase            { get; set;}
	public byte  Cenario        { get;set;}

    /// <summary>
    /// _listaTimes must hold at least eight team ids. The id at index 0 is never shuffled, so it
    /// always lands in RunPoint1, the only group created with the player flag set and the player's
    /// id. Any cup already on disk is deleted first.
    /// </summary>
    public void Create( byte _qtdSet, byte _nivel, byte _idPlayer, byte[] _listaTimes, byte aCenario) {
        criaPastasAmateurCup();
		ConfigCup = new GameConfig( _qtdSet, _nivel );

		IdPlayer = _idPlayer;//id do player sempre usado para ver como player controla através do menu
		Fase = 1;//ao iniciar um cup, começa na fase 1
		Cenario=aCenario;

		LoadTimes( _listaTimes );

		// criando os Runpoints!
		TimeDados[] aTimeRun = new TimeDados[4];
		aTimeRun[0] = ListaTime[0];
		aTimeRun[1] = ListaTime[1];
		aTimeRun[2] = ListaTime[2];
		aTimeRun[3] = ListaTime[3];
		RunPoint1.Create( true, _idPlayer, ConfigCup, aTimeRun, CaminhoRunPoint1);
		
		aTimeRun[0] = ListaTime[4];
		aTimeRun[1] = ListaTime[5];
		aTimeRun[2] = ListaTime[6];
		aTimeRun[3] = ListaTime[7];
		RunPoint2.Create( false, 0, ConfigCup, aTimeRun, CaminhoRunPoint2);
		Save();
	}
	
	/// <summary>
	/// An existing file is loaded and gets a further "dados" node appended, while Load reads only
	/// the first one. A caller that changes the record therefore deletes the file first, as
	/// ExecutaFase does; otherwise the older values keep being read.
	/// </summary>
	public void Save() {
        XML xmlDoc;
        if( XML.fileExists( CaminhoCup+ "amateurCup.bin")){
            xmlDoc = new XML(CaminhoCup + "amateurCup.bin" );
		    xmlDoc.LoadDecrypt();
		} else {
		    xmlDoc = new XML(CaminhoCup + "amateurCup.bin" );
			xmlDoc.AppendChild(xmlDoc.CreateElement("dadosPai"));
			xmlDoc.SaveEncrypt();
		}
		
		XmlNode dados = xmlDoc.CreateElement("dados");
		dados.AppendChild( xmlDoc.createElements("idPlayer", IdPlayer));
		dados.AppendChild( xmlDoc.createElements("fase", Fase));
		dados.AppendChild( xmlDoc.createElements("qtdSet", ConfigCup.QtdSet));
		dados.AppendChild( xmlDoc.createElements("nivel", ConfigCup.Nivel));
		dados.AppendChild( xmlDoc.createElements("cenario", Cenario));
		xmlDoc.FirstChild.AppendChild(dados);
		xmlDoc.SaveEncrypt();
	}

	/// <summary>
	/// Knockout state is not read here. Elimination1 loads its own file when ExecutaFase,
	/// PassouParaSemiFinal or RetornaVencedoresQuartas need it.
	/// </summary>
	public void Load() {
        XmlNodeList dados = FuncoesXml.CarregaLista( CaminhoCup + "amateurCup.bin", "dados");
		IdPlayer    = Convert.ToByte( dados[0]["idPlayer"].InnerText );
		Fase        = Convert.ToByte( dados[0]["fase"].InnerText );
		ConfigCup.QtdSet=Convert.ToByte( dados[0]["qtdSet"].InnerText );
		ConfigCup.Nivel=Convert.ToByte( dados[0]["nivel"].InnerText );
		Cenario=Convert.ToByte( dados[0]["cenario"].InnerText );
		RunPoint1.Caminho = CaminhoRunPoint1;
		RunPoint1.Load();

		RunPoint2.Caminho = CaminhoRunPoint2;
		RunPoint2.Load();
	}

	/// <summary>
	/// Index 0 is copied to slot 0 as given. Ids 1-7 go into a list and are drawn at random without
	/// repetition into slots 1-7. Example: with ids 10 to 17, 10 always sits in slot 0 and 11-17
	/// end up in slots 1-7 in random order.
	/// </summary>
	void LoadTimes(byte[] _listaTimes) {
		ArrayList arrayListaTimes = new ArrayList();
		for (int i = 1; i < 8; i++)
			arrayListaTimes.Add(_listaTimes[i]);
		
		ListaTime[0] = new TimeDados();
		ListaTime[0].IdTime = _listaTimes[0];
        ListaTime[0].Nome = Team.RetornaTime(_listaTimes[0], Global.rootTournaments).Nome;
		ListaTime[0].Gravar(CaminhoCup + "teamsList.bin");
        int posT;
        byte posLT = 1;
        System.Random Rand = new System.Random();

        while (arrayListaTimes.Count > 0)
        {
            // Next's upper bound is exclusive and each RemoveAt shrinks the list, so posT always
            // indexes an id still waiting to be placed.
            posT = Rand.Next(0, arrayListaTimes.Count);
            ListaTime[posLT] = new TimeDados();
            ListaTime[posLT].IdTime = Convert.ToByte(arrayListaTimes[posT]);
            ListaTime[posLT].Nome = Team.RetornaTime(Convert.ToInt16(arrayListaTimes[posT]), Global.rootTournaments).Nome;
            ListaTime[posLT].Gravar(CaminhoCup + "teamsList.bin");
            arrayListaTimes.RemoveAt(posT);
            posLT++;
        }	
		
	}

	/// <summary>
	/// Result carries the outcome of the player's match and is passed unchanged to whichever stage
	/// runs.
	/// </summary>
	public void ExecutaFase(int [] Result) {
        if (Fase < 3) {
            RunPoint1.Load();
            RunPoint1.ExecutaFase( Result );
            RunPoint2.Load();
            RunPoint2.ExecutaFase( Result );
        } else if (Fase == 3) {
		    // Executa a fase anterior para recuperar as classificações
            RunPoint1.Load();
            RunPoint1.ExecutaFase( Result );
            RunPoint2.Load();
            RunPoint2.ExecutaFase( Result );
		    // Elimination1 começa aqui
            Elimination1.Caminho = CaminhoElimination;
            Elimination1.Create();
        }else if (Fase >=4) {
            Elimination1.Load ();
            // Elimination's own ExecutaFase never advances its saved Fase, so the cup's counter is
            // copied in before each knockout phase.
            Elimination1.Fase=Fase;
            Elimination1.ExecutaFase( Result );
        }
        
        // Deleting before Save leaves the new record as the file's only "dados" node, the one Load
        // reads.
        XML.fileDelete( CaminhoCup + "amateurCup.bin");
        Fase ++;
		Save();
        RunPoint1.ListaClassificacao();
	}
    
	public bool PassouParaSemiFinal() {
        Elimination1.Load();
        return Elimination1.Player;
    }

	/// <summary>
	/// Reads the group in memory without reloading it, so the group must already have been loaded
	/// or played in this session. Each entry has the string[5] layout described in
	/// RetornaResultadosChave2.
	/// </summary>
	public ArrayList RetornaResultadosChave1() {
        ArrayList Resultado = new ArrayList();
        for (int i = 0; i < 4; i++) {
            string[] Dados = new string[5];
            Dados[0] = RunPoint1.ListaTime[i].Nome;
            Dados[1] = RunPoint1.ListaTime[i].Pontuacao.ToString();
            Dados[2] = (RunPoint1.ListaTime[i].JogoPerdido + RunPoint1.ListaTime[i].JogoVencido).ToString();
            Dados[3] = RunPoint1.ListaTime[i].SaldoSet().ToString();
            Dados[4] =RunPoint1.ListaTime[i].SaldoPontos().ToString();
            Resultado.Add( Dados);
        }
        return Resultado;
	}
	public ArrayList RetornaResultadosChave2(){
        ArrayList Resultado = new ArrayList();
        for (int i = 0; i < 4; i++) {
            string[] Dados = new string[5];
            Dados[0] = RunPoint2.ListaTime[i].Nome;
            Dados[1] = RunPoint2.ListaTime[i].Pontuacao.ToString();
            Dados[2] = (RunPoint2.ListaTime[i].JogoPerdido + RunPoint2.ListaTime[i].JogoVencido).ToString();
            Dados[3] = RunPoint2.ListaTime[i].SaldoSet().ToString();
            Dados[4] = RunPoint2.ListaTime[i].SaldoPontos().ToString();
            Resultado.Add(Dados);
			//elemento[i] = string[5]
			//* primeira o nome do time
			//* segunda os pontos
			//* terceira o Nu. de partidas realizadas
			//* quarta o Saldo de sets 
			//* quinta o saldo de Pontos
        }
        return Resultado;
    }
	public String[] RetornaVencedoresQuartas(){
        Elimination1.Load();
        return Elimination1.RetornaVencedoresQuartas();
    }

    /// <summary>
    /// The whole AmateurCup folder, with any cup in progress, is deleted recursively before the
    /// four folders are recreated empty.
    /// </summary>
    public static void criaPastasAmateurCup() {
        if( Directory.Exists( Application.persistentDataPath+"/"+ Global.rootTournaments +"AmateurCup") ){
            Directory.Delete( Application.persistentDataPath+"/"+ Global.rootTournaments +"AmateurCup", true);
        }
        Directory.CreateDirectory(Application.persistentDataPath+"/"+ Global.rootTournaments +"AmateurCup");
        Directory.CreateDirectory(Application.persistentDataPath+"/"+ Global.rootTournaments +"AmateurCup/RunPoint1");
        Directory.CreateDirectory(Application.persistentDataPath+"/"+ Global.rootTournaments +"AmateurCup/RunPoint2");
        Directory.CreateDirectory(Application.persistentDataPath+"/"+ Global.rootTournaments +"AmateurCup/Elimination");
    }

    //pegar proximo adversario para amostar no inicio das partidas
    public Team retornaAdversario(){        
        Team adversario=null;
        XmlNodeList agendas;

        // Up to phase 3 the player's matches are in RunPoint1's schedule, the group built with the
        // player's id. Later they are in the knockout schedule.
        if (Fase <= 3)
            agendas = FuncoesXml.CarregaLista(CaminhoRunPoint1 + "scheduled.bin", "jAgendado");//pegar informações dos times que vao jogar
        else
            agendas = FuncoesXml.CarregaLista(CaminhoElimination + "scheduled.bin", "jAgendado");//pegar informações dos times que vao jogar
        
        // Only entries of the current phase are checked. The first one with the player on either
        // side gives the other team; if none matches, null is returned.
        for (int i = 0; i < agendas.Count; i++) {
            if (Convert.ToInt16(agendas[i]["fase"].InnerText) == Fase) {//se posição no ciclo for igual a fase que o player está
                Team e = Team.RetornaTime(Convert.ToInt16(agendas[i]["idTimeA"].InnerText), Global.rootTournaments);
                Team f = Team.RetornaTime(Convert.ToInt16(agendas[i]["idTimeB"].InnerText), Global.rootTournaments);
                if (e.Id == IdPlayer) {
                    adversario = f;
                    break;
                }
                else  if (f.Id == IdPlayer) {
                    adversario = e;
                    break;
                }
            }
        }
        return adversario;
    }
	
    //Verifica se tem torneio andamento com o nome AmateurCup
    public bool TorneioAmateurCupEstaAndamento(){
        // A cup counts as in progress as long as its record file exists; criaPastasAmateurCup is
        // what removes it.
        return XML.fileExists(Global.rootTournaments+"AmateurCup/amateurCup.bin");
    }
    
}
