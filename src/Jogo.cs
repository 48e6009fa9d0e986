/*
 * Records matches and scheduled fixtures in encrypted XML files, and simulates a match between two
 * Team objects. GravarJogo and GravarAgenda each take the next id from FuncoesXml.RetornarMaiorId,
 * which creates the file with its root when it is missing. They then reload the file, append one
 * record under the root and save it. ResolveJogo picks a winner from the teams' summed ratings,
 * writes the match through GravarJogo and each set through Set.SalvaSet, and returns the tallies
 * that RunPoint4.ExecutaFase adds to its standings.
 */
using System;
using System.Xml;

public class Jogo
{
    private string _caminho;
    private string _caminhoMarcaJogo;

    public Jogo()
    {

    }

    #region Propriedades

    public int Id
    {
        get;
        set;
    }

    public int IdVencedor
    {
        get;
        set;
    }

    public int IdPerdedor
    {
        get;
        set;
    }

    /// <summary>
    /// Setting stores the given folder plus "game.bin", so assign the folder, not a file path;
    /// assigning the getter's value back would append the name twice.
    /// </summary>
    public string Caminho
    {
        set { _caminho = value + "game.bin"; }
        get { return _caminho; }
    }

    /// <summary>
    /// Same pattern as Caminho, appending "scheduled.bin" to the folder.
    /// </summary>
    public string CaminhoMarcaJogo
    {
        set { _caminhoMarcaJogo = value + "scheduled.bin"; }
        get { return _caminhoMarcaJogo; }
    }

    #endregion

    #region Metodos

    /// <summary>
    /// Função de chamada para inserir um registro no arquivo XML.
    /// </summary>
    public void GravarJogo(int _idVencedorMetodo, int _idPerdedorMetodo)
    {
        // This call must come first: on a missing file it creates the file with a "jogoPai" root,
        // which LoadDecrypt below needs. It returns the highest id plus one (ids 1, 2, 5 give 6),
        // or 1 once any id is zero or less. The id is kept in Id so ResolveJogo can tag each set
        // with it.
        Id = FuncoesXml.RetornarMaiorId(Caminho, "jogo");

        XML NewXmlFile = new XML(this.Caminho);
        NewXmlFile.LoadDecrypt();

        XmlNode NewXmlNode = NewXmlFile.CreateElement("jogo");
        NewXmlNode.AppendChild(NewXmlFile.createElements("id", Id));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idVencedor", _idVencedorMetodo));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idPerdedor", _idPerdedorMetodo));

        NewXmlFile.FirstChild.AppendChild(NewXmlNode);
        NewXmlFile.SaveEncrypt();
    }

    /// <summary>
    /// Works like the overload above but writes the IdVencedor and IdPerdedor properties, so set
    /// them before calling.
    /// </summary>
    public void GravarJogo()
    {

        Id = FuncoesXml.RetornarMaiorId(Caminho, "jogo");

        XML NewXmlFile = new XML(this.Caminho);
        NewXmlFile.LoadDecrypt();

        XmlNode NewXmlNode = NewXmlFile.CreateElement("jogo");
        NewXmlNode.AppendChild(NewXmlFile.createElements("id", Id));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idVencedor", IdVencedor));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idPerdedor", IdPerdedor));

        NewXmlFile.FirstChild.AppendChild(NewXmlNode);
        NewXmlFile.SaveEncrypt();
    }

    /// <summary>
    /// Simula um jogo entre dois times e grava o jogo e os sets no arquivo XML
    /// </summary>
    internal static int[] ResolveJogo(Team _timeA, Team _timeB, int _qtdSet, string _caminhoParametro)
    {
        // Slots: [0] is 0 when timeA wins and 1 when timeB wins, [1] is sets won by timeA, [2] is
        // points scored by timeA, [3] is sets won by timeB and [4] is points scored by timeB. The
        // local names read from the winner's side, but every branch fills the slots this way, and
        // ExecutaFase relies on this layout.
        int[] result = new int[5];

        double CalculoPorcentagemA = (_timeA.Defesa + _timeA.Ataque + _timeA.Forca) / 0.30;
        double CalculoPorcentagemB = (_timeB.Defesa + _timeB.Ataque + _timeB.Forca) / 0.30;
        // Turns timeA's strength into a share of 100; the division by 0.30 above cancels out. For
        // Black (9+9+10 = 28) against Red (9+8+10 = 27): 93.33 and 90.00, factor 100/183.33 =
        // 0.5455, so timeA becomes 50.9.
        double CalculoPorcentagemAjustado = (100) / (CalculoPorcentagemA + CalculoPorcentagemB);
        CalculoPorcentagemA = CalculoPorcentagemA * CalculoPorcentagemAjustado;

        Random myRand = new Random();
        Jogo myJogo = new Jogo();
        myJogo.Caminho = _caminhoParametro;

        Set mySet = new Set();
        mySet.Caminho = _caminhoParametro;

        int pontoA;
        int pontoB;

        int setVencidos = 0;
        int setPerdidos = 0;

        int pontoVencidos = 0;
        int pontoPerdidos = 0;

        // Next(100) gives 0 to 99; with 50.9 the values 0 to 50 pass, 51 of 100, so timeA wins
        // about 51% of the time.
        if (myRand.Next(100) <= CalculoPorcentagemA)
        {
            // Must precede the SalvaSet calls, because it assigns myJogo.Id, which each set record
            // stores as idJogo.
            myJogo.GravarJogo(_timeA.Id, _timeB.Id); // registra para a gravação

            result[0] = 0;
            // Next(11) gives 0 to 10; timeA wins the set 11 to this score, so pontoA holds timeB's
            // points and feeds pontoVencidos.
            pontoA = myRand.Next(11);
            mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoA);            
            pontoVencidos = pontoA;

            pontoA = myRand.Next(11);
            mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoA);            
            pontoVencidos += pontoA;

            setVencidos = 2;
            pontoPerdidos += 22;

            // opcao is 0 or 1; with three sets, 1 adds a set won by timeB for a 2-1 result, and 0
            // leaves it at 2-0. Set counts other than 3 and 5 end at 2-0.
            int opcao = myRand.Next(2);

            if (_qtdSet == 3 && opcao == 1) //vitória em três sets
            {
                pontoB = myRand.Next(4, 9);
                mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);
                setPerdidos = 1;
                pontoVencidos += 11;
                pontoPerdidos += pontoB;
            }
            else if (_qtdSet == 5)//vitória em cinco sets
            {
                // Five sets: timeA first takes a third set 11 to 2..8, then timeB may win none,
                // one or two sets, depending on Next(3) below.
                pontoB = myRand.Next(2, 9);
                mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoB);
                setVencidos = 3;
                pontoPerdidos += 11;
                pontoVencidos += pontoB;

                opcao = myRand.Next(3);
                if (opcao == 1)
                {
                    pontoB = myRand.Next(5, 9);
                    mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);
                    setPerdidos = 1;
                    pontoVencidos += 11;
                    pontoPerdidos += pontoB;
                }
                else if (opcao == 2)
                {
                    pontoB = myRand.Next(5, 9);
                    mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);
                    pontoPerdidos += pontoB;

                    pontoB = myRand.Next(5, 9);
                    mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);

                    setPerdidos = 2;
                    pontoVencidos += 22;
                    pontoPerdidos += pontoB;
                }
            }
        }
        else
        {
            // Mirror of the branch above with timeB as winner: the ids are swapped in the match
            // record and result[0] is 1.
            myJogo.GravarJogo(_timeB.Id, _timeA.Id); // registra para a gravação 
            result[0] = 1;

            pontoB = myRand.Next(9);
            mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);
            pontoPerdidos += pontoB;

            pontoB = myRand.Next(9);
            mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);
            pontoPerdidos += pontoB;

            pontoVencidos += 22;
            setPerdidos = 2;

            if (_qtdSet == 3 && (myRand.Next(1, 3) == 2)) //vitória em três sets
            {
                pontoA = myRand.Next(3, 9);
                mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoA);
                pontoVencidos += pontoA;
                setVencidos = 1;
                pontoPerdidos += 11;
            }
            else if (_qtdSet == 5) //vitória em cinco
            {
                pontoB = myRand.Next(8);
                mySet.SalvaSet(myJogo.Id, _timeB.Id, 11, pontoB);
                pontoPerdidos += pontoB;
                setPerdidos = 3;
                pontoVencidos += 11;

                // Next(1, 4) gives 1, 2 or 3: 1 and 2 give timeA one set (3-1) and 3 gives it two
                // (3-2), so a five-set win by timeB is never 3-0.
                int opcao = myRand.Next(1, 4);
                if (opcao >= 1 && opcao < 3)
                {
                    pontoA = myRand.Next(2, 8);
                    mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoA);
                    pontoVencidos += pontoA;
                    setVencidos = 1;
                    pontoPerdidos += 11;
                }
                else if (opcao >= 3)
                {
                    pontoA = myRand.Next(2, 9);
                    mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoA);
                    pontoVencidos += pontoA;

                    pontoA = myRand.Next(2, 9);
                    mySet.SalvaSet(myJogo.Id, _timeA.Id, 11, pontoA);
                    pontoVencidos += pontoA;
                    setVencidos = 2;
                    pontoPerdidos += 22;
                }
            }
        }

        result[1] = setVencidos;
        result[2] = pontoPerdidos;
        result[3] = setPerdidos;
        result[4] = pontoVencidos;

        return result;
    }

    /// <summary>
    /// Método de gravação de registro.
    /// </summary>
    /// <param name="_timeA">Valor inteiro correspondente ao ID do Time A</param>
    /// <param name="_timeB">Valor inteiro correspondente ao ID do Time B</param>
    /// <param name="_idFase">Valor inteiro correspondente a fase ID.</param>
    public void GravarAgenda(int _timeA, int _timeB, int _idFase)
    {
        // Same append pattern on scheduled.bin, which gets a "jAgendadoPai" root when it is
        // missing. Each record stores both team ids and the phase number that ExecutaFase compares
        // with Fase.
        int tempId = FuncoesXml.RetornarMaiorId(CaminhoMarcaJogo, "jAgendado");

        XML NewXmlFile = new XML(CaminhoMarcaJogo);
        NewXmlFile.LoadDecrypt();

        XmlNode NewXmlNode = NewXmlFile.CreateElement("jAgendado");
        NewXmlNode.AppendChild(NewXmlFile.createElements("id", tempId));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idTimeA", _timeA));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idTimeB", _timeB));
        NewXmlNode.AppendChild(NewXmlFile.createElements("fase", _idFase));

        NewXmlFile.FirstChild.AppendChild(NewXmlNode);
        NewXmlFile.SaveEncrypt();

    }

    #endregion
}
