/*
 * Plays the four-team knockout stage of the amateur cup from files in its own folder. Create seeds
 * the top two teams of each group into crossed pairings and writes them as phase-4 matches. Each
 * ExecutaFase plays the scheduled matches of the current Fase, sorts their winners and losers, and
 * schedules winners against winners and losers against losers for the next phase. After phase 5
 * the final order of the four teams is written to classification.bin, which
 * RetornaClassificaoPlayer reads. AmateurCup sets Fase before each ExecutaFase, because the value
 * saved by Create is not advanced here.
 */
using System;
using System.Xml;

public class Elimination {
    public GameConfig ConfigCup = new GameConfig(0, 0);
	public TimeDados[] ListaTime = new TimeDados[4];
	public string Caminho = Global.rootTournaments + "AmateurCup/Elimination/";
	public string CaminhoRunPoint1 = Global.rootTournaments + "AmateurCup/RunPoint1/";
	public string CaminhoRunPoint2 = Global.rootTournaments +  "AmateurCup/RunPoint2/";
	public byte Id_Player;
	
	public bool Player  { get; set; } //usar caso poder tratar personalisado para player (controles para o player por exemplo)
	public int  Fase    { get; set; }
	
	/// <summary>
	/// RunPoint1 is read first for the config, the player id and the phase, so the player's group
	/// must already be saved. Fase becomes the group's phase plus one.
	/// </summary>
	public void Create() {
        RunPoint4 GR = new RunPoint4();
        GR.Caminho=CaminhoRunPoint1;
        GR.Load();

        ConfigCup = GR.ConfigCup; 
		Id_Player = GR.Id_Player;
        Fase = GR.Fase + 1;
		// Player ends true only when the player's id is one of RunPoint1's first two teams. A miss
		// at index 0 sets false, and the flag stays false if index 1 misses too.
		for (int i = 0; i < 2; i++) {
			if (GR.ListaTime[i].Id == Id_Player) {
				Player = true;
				break;
			}
			Player = false;
		}

		// The seeding crosses the groups: slot 0 is group 1's winner and slot 1 group 2's
		// runner-up; slot 2 is group 2's winner and slot 3 group 1's runner-up. So each pairing
		// scheduled below joins teams from different groups.
		ListaTime[0] = GR.ListaTime[0];//primeiro colocado do grupo 1
		ListaTime[3] = GR.ListaTime[1];//segundo colocado do grupo 1

        GR = new RunPoint4();
		GR.Caminho = CaminhoRunPoint2;
        GR.Load();
		ListaTime[2] = GR.ListaTime[0];//primeiro colocado do grupo 2
		ListaTime[1] = GR.ListaTime[1];//segundo colocado do grupo 2

        Jogo jogo = new Jogo();
        // The schedule and the record are deleted, so this stage starts with only these two
        // phase-4 matches and a single "dados" node for Load to read.
        XML.fileDelete( Caminho+"scheduled.bin"); 
		jogo.CaminhoMarcaJogo =Caminho;
		jogo.GravarAgenda(ListaTime[0].Id, ListaTime[1].Id, 4);
		jogo.GravarAgenda(ListaTime[2].Id, ListaTime[3].Id, 4);
		
		XML.fileDelete(Caminho+ "elimination.bin");
		Save();
	}
		
	/// <summary>
	/// As in AmateurCup.Save, an existing record file gets another "dados" node appended while Load
	/// reads only the first. The team list, by contrast, is removed and written again from the four
	/// current slots, all of which must be filled.
	/// </summary>
	public void Save() {
        XML xmlDoc;
        if (XML.fileExists(Caminho + "elimination.bin")) {
            xmlDoc = new XML(Caminho + "elimination.bin");
            xmlDoc.LoadDecrypt();
        }else {
            xmlDoc = new XML(Caminho + "elimination.bin");
            xmlDoc.AppendChild( xmlDoc.CreateElement("dadosPai"));
            xmlDoc.SaveEncrypt();
        }

        XmlNode dados = xmlDoc.CreateElement("dados");
        dados.AppendChild(xmlDoc.createElements("qtdSet", ConfigCup.QtdSet));
        dados.AppendChild(xmlDoc.createElements("nivel", ConfigCup.Nivel));
        dados.AppendChild(xmlDoc.createElements("player", Player));
        dados.AppendChild(xmlDoc.createElements("idPlayer", Id_Player));
        dados.AppendChild(xmlDoc.createElements("fase", Fase));
        xmlDoc.FirstChild.AppendChild(dados);
        xmlDoc.SaveEncrypt();

        XML.fileDelete( Caminho+"teamsList.bin");
        ListaTime[0].Gravar(Caminho + "teamsList.bin");
        ListaTime[1].Gravar(Caminho + "teamsList.bin");
        ListaTime[2].Gravar(Caminho + "teamsList.bin");
        ListaTime[3].Gravar(Caminho + "teamsList.bin");
	}

	/// <summary>
	/// Expects at least four "listaTimes" entries, and each id is turned back into a TimeDados from
	/// this folder. Fase comes back as Create stored it.
	/// </summary>
	public void Load() {
        XmlNodeList dados = FuncoesXml.CarregaLista( Caminho + "elimination.bin", "dados");
        ConfigCup.QtdSet = Convert.ToByte(dados[0]["qtdSet"].InnerText);
        ConfigCup.Nivel = Convert.ToByte(dados[0]["nivel"].InnerText);
        Player = Convert.ToBoolean(dados[0]["player"].InnerText);
        Id_Player=Convert.ToByte(dados[0]["idPlayer"].InnerText);
        Fase = Convert.ToByte(dados[0]["fase"].InnerText);

		XmlNodeList timesPartida = FuncoesXml.CarregaLista(Caminho + "teamsList.bin", "listaTimes");
		for (int i = 0; i < 4; i++) {
			int idTime = Convert.ToInt16(timesPartida[i]["idTime"].InnerText);
			ListaTime[i] = TimeDados.RetornaTimeDados(idTime,Caminho);
		}
	}

	/// <summary>
	/// Result[0] == 0 means the player won. For other matches Jogo.ResolveJogo decides, and a first
	/// value of 0 is taken as a win for team A. Winners fill the "primeiro" pair and losers the
	/// "segundo" pair; the first matching entry fills slot 1 and the second fills slot 2.
	/// </summary>
	public void ExecutaFase(int [] Result) {
        XmlNodeList agendados = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        int primeiroColocadoGrupo1 = -1;
        int primeiroColocadoGrupo2 = -1;
        int segundoColocadoGrupo1 = -1;
        int segundoColocadoGrupo2 = -1;
        

        for (int i = 0; i < agendados.Count; i++) {
            //passando somente os dados da fase que vou jogar na fase atual
			//por causa de dados que esão em formação abaixo no arquivo agendade.
        	//nesse caso é executado a fase salva no arquivo e dercrementando no metodo.
            if (Convert.ToInt16(agendados[i]["fase"].InnerText) == Fase) {
                Team timeGrupoA = Team.RetornaTime(Convert.ToInt16(agendados[i]["idTimeA"].InnerText), Global.rootTournaments);
                Team timeGrupoB = Team.RetornaTime(Convert.ToInt16(agendados[i]["idTimeB"].InnerText), Global.rootTournaments);
                // Matches without the player are simulated; the player's match takes its outcome
                // from Result instead.
                if ((timeGrupoA.Id != Id_Player) && (timeGrupoB.Id != Id_Player)) {
                    int[] vencedor = Jogo.ResolveJogo(timeGrupoA, timeGrupoB, ConfigCup.QtdSet, Caminho);
                    if (vencedor[0] == 0) {
                        if (primeiroColocadoGrupo1 == -1)
                            primeiroColocadoGrupo1 = timeGrupoA.Id;
                        else
                            primeiroColocadoGrupo2 = timeGrupoA.Id;

                        if (segundoColocadoGrupo1 == -1)
                            segundoColocadoGrupo1 = timeGrupoB.Id;
                        else
                            segundoColocadoGrupo2 = timeGrupoB.Id;
                    } else {
                        if (primeiroColocadoGrupo1 == -1)
                            primeiroColocadoGrupo1 = timeGrupoB.Id;
                        else
                            primeiroColocadoGrupo2 = timeGrupoB.Id;

                        if (segundoColocadoGrupo1 == -1) 
                            segundoColocadoGrupo1=timeGrupoA.Id;
                        else
                            segundoColocadoGrupo2 = timeGrupoA.Id;
                    }
                } else {
                    // The player can be on either side. The two branches mirror each other, with
                    // team B or team A as the opponent.
                    if (timeGrupoA.Id == Id_Player) {
                        if (Result[0] == 0) {
                            if (primeiroColocadoGrupo1 == -1)
                                primeiroColocadoGrupo1 = Id_Player;
                            else
                                primeiroColocadoGrupo2 = Id_Player;

                            if (segundoColocadoGrupo1 == -1)
                                segundoColocadoGrupo1 = timeGrupoB.Id;
                            else
                                segundoColocadoGrupo2 = timeGrupoB.Id;
                        } else {
                            if (segundoColocadoGrupo1 == -1)
                                segundoColocadoGrupo1 = Id_Player;
                            else
                                segundoColocadoGrupo2 = Id_Player;

                            if (primeiroColocadoGrupo1 == -1)
                                primeiroColocadoGrupo1 = timeGrupoB.Id;
                            else
                                primeiroColocadoGrupo2 = timeGrupoB.Id;
                        }
                    } else {
                        if (Result[0] == 0) {
                            if (primeiroColocadoGrupo1 == -1)
                                primeiroColocadoGrupo1 = Id_Player;
                            else
                                primeiroColocadoGrupo2 = Id_Player;

                            if (segundoColocadoGrupo1 == -1)
                        	segundoColocadoGrupo1 = timeGrupoA.Id;
                            else
                                segundoColocadoGrupo2 = timeGrupoA.Id;
                        } else {
                            if (segundoColocadoGrupo1 == -1)
                                segundoColocadoGrupo1 = Id_Player;
                            else
                                segundoColocadoGrupo2 = Id_Player;

                            if (primeiroColocadoGrupo1 == -1)
                                primeiroColocadoGrupo1 = timeGrupoA.Id;
                            else
                                primeiroColocadoGrupo2 = timeGrupoA.Id;
                        }
                    }
                }
            }
        }

        // Example for phase 4 with matches A–B then C–D: if A and D win, the winner pair is A, D
        // and the loser pair is B, C, so phase 5 gets A–D and then B–C. The winners' match is
        // written first, which makes it the first entry of the next phase.
        Jogo jogo = new Jogo();
        // The old schedule is deleted, so the file holds only the next phase's two matches.
        // RetornaVencedoresQuartas and PassouParaSemiFinal read those matches by position.
        XML.fileDelete(Caminho + "scheduled.bin");
		jogo.CaminhoMarcaJogo =Caminho;//diretorio usado no GravarAgenda
        jogo.GravarAgenda(primeiroColocadoGrupo1, primeiroColocadoGrupo2, Fase + 1);
        jogo.GravarAgenda(segundoColocadoGrupo1, segundoColocadoGrupo2, Fase + 1);
			
        // In phase 5 the first matching entry is the winners' match written first by phase 4, so
        // its winner and loser rank first and second, and the losers' match gives third and
        // fourth. As in Save, an existing classification file gets another node appended.
        if (Fase == 5) {
            XML xmlDoc;
            if (XML.fileExists(Caminho + "classification.bin")) {
                xmlDoc = new XML(Caminho + "classification.bin");
                xmlDoc.LoadDecrypt();
            }else {
                xmlDoc = new XML(Caminho + "classification.bin");
                xmlDoc.AppendChild( xmlDoc.CreateElement("dadosPai"));
                xmlDoc.SaveEncrypt();
            }
            
            
            XmlNode dados = xmlDoc.CreateElement("dados");
            dados.AppendChild(xmlDoc.createElements("PrimeiroColocado", primeiroColocadoGrupo1));
            dados.AppendChild(xmlDoc.createElements("SegundoColocado", segundoColocadoGrupo1));
            dados.AppendChild(xmlDoc.createElements("TerceiroColocado", primeiroColocadoGrupo2));
            dados.AppendChild(xmlDoc.createElements("QuartoColocado", segundoColocadoGrupo2));
            xmlDoc.FirstChild.AppendChild(dados);
            xmlDoc.SaveEncrypt();
		}
    }
    
	//*retorna nomes do vencedores das fase de quartas
	public string[] RetornaVencedoresQuartas() {
        // Returns the four team names of the first two scheduled entries in entry order. After
        // Create these are the two seeded pairings; after a phase they are the next phase's
        // winners' match followed by its losers' match.
        string[] Saida = new string[4];
        XmlNodeList agendados = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        Team timeGrupoA = Team.RetornaTime(Convert.ToInt16(agendados[0]["idTimeA"].InnerText), Global.rootTournaments);
        Team timeGrupoB = Team.RetornaTime(Convert.ToInt16(agendados[0]["idTimeB"].InnerText), Global.rootTournaments);
        Team timeGrupoC = Team.RetornaTime(Convert.ToInt16(agendados[1]["idTimeA"].InnerText), Global.rootTournaments);
        Team timeGrupoD = Team.RetornaTime(Convert.ToInt16(agendados[1]["idTimeB"].InnerText), Global.rootTournaments);

        Saida[0] = timeGrupoA.Nome;
        Saida[1] = timeGrupoB.Nome;
        Saida[2] = timeGrupoC.Nome;
        Saida[3] = timeGrupoD.Nome;

        return Saida;
    }
    
    /// <summary>
    /// True when the player's id is among the four teams of the first two scheduled entries. Every
    /// phase schedules all four knockout teams, so a qualified player is found at every phase.
    /// </summary>
    public bool PassouParaSemiFinal(){
        bool passou = false;
        XmlNodeList agendados = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        Team timeGrupoA = Team.RetornaTime(Convert.ToInt16(agendados[0]["idTimeA"].InnerText), Global.rootTournaments);
        Team timeGrupoB = Team.RetornaTime(Convert.ToInt16(agendados[0]["idTimeB"].InnerText), Global.rootTournaments);
        Team timeGrupoC = Team.RetornaTime(Convert.ToInt16(agendados[1]["idTimeA"].InnerText), Global.rootTournaments);
        Team timeGrupoD = Team.RetornaTime(Convert.ToInt16(agendados[1]["idTimeB"].InnerText), Global.rootTournaments);

        passou = (timeGrupoA.Id == Id_Player) || (timeGrupoB.Id == Id_Player) ||
        (timeGrupoC.Id == Id_Player) || (timeGrupoD.Id == Id_Player);
        return passou;
    }
    
	//& retorna a colocação do player no torneio executado 
    public int RetornaClassificaoPlayer(){
        // Reads the first "dados" node of classification.bin, whose children run from first to
        // fourth place, and returns the player's 1-based position. For example, it returns 3 when
        // the player won the losers' match, and -1 if the player is not listed. Phase 5 must have
        // been played so that the file exists.
        int classificacao=-1;
        XML xmlEl = new XML(Caminho + "classification.bin");
        xmlEl.LoadDecrypt();
        XmlNode dadosColocacao = xmlEl.FirstChild.ChildNodes[0];
        for (int i = 0; i < dadosColocacao.ChildNodes.Count; i++) {//na fase atual o total ChildNodes do XMl é igual a 4;
            XmlNode colocado = dadosColocacao.ChildNodes[i];//salva um compo 	da classifcação em ordem decresente
            int idTimeColocado = int.Parse(colocado.InnerText);//idTimeColocado com valor int 
            if (idTimeColocado == Id_Player) {//se o idTimeColocado for igual o Id do player
                classificacao = i + 1;
                break;
            }
        }
        return classificacao;
    }
}
