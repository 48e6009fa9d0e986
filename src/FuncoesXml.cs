using System;
using System.Xml;

/// <summary>
/// Descrição resumida de FuncoesXml
/// </summary>
public class FuncoesXml
{
    /// <summary>
    /// Holds only static helpers for the encrypted XML files, so the constructor is never needed.
    /// </summary>
    public FuncoesXml()
    {

    }

    /// <summary>
    /// Função que retorna o a sequencia do ID na tabela XML.
    /// </summary>
    /// <returns>Valor inteiro com o ID correspondente</returns>
    public static int RetornarMaiorId(string _caminho,string _tag)
    {
        int tempId = 0;

        if (XML.fileExists(_caminho))
        {
            XML arquivo = new XML(_caminho);

            arquivo.LoadDecrypt();
            XmlNodeList listaId = arquivo.GetElementsByTagName(_tag);

            for (int i = 0; i < listaId.Count; i++)
            {

                // Any id of zero or below resets the count and stops the scan, so the result is
                // then 1 whatever larger ids were seen before it.
                if (Convert.ToInt32(listaId[i]["id"].InnerText) <= 0)
                {
                    tempId = 0;
                    break;
                }

                if (Convert.ToInt32(listaId[i]["id"].InnerText) > tempId)
                {
                    tempId = Convert.ToInt32(listaId[i]["id"].InnerText);
                }
            }
            return tempId + 1;
        }
        else
        {
            XML newXml = new XML(_caminho);
            // Creating the root here is what lets the callers do LoadDecrypt and
            // FirstChild.AppendChild without checking the file themselves.
            newXml.AppendChild(newXml.CreateElement(_tag + "Pai"));
            newXml.SaveEncrypt();
            return 1;
        }
    }

    /// <summary>
    /// Função de retorno de lista de registro.
    /// </summary>
    /// <param name="_tag">Nome da tag dos registros</param>
    /// <returns>XmlNodeList com os registros pedidos</returns>
    public static XmlNodeList CarregaLista(string _caminho, string _tag)
    {
        XML arquivo = new XML(_caminho);

        arquivo.LoadDecrypt();
        return arquivo.GetElementsByTagName(_tag);

    }

    /// <summary>
    /// Função que deleta um registro do arquivo XML
    /// </summary>
    /// <param name="_id">Parametros [int _id]</param>
    public static void Deletar(string _caminho, int _id)
    {
        XML xmlBase = new XML(_caminho);

        xmlBase.LoadDecrypt();
        // Only the first record with the matching id is removed. The break also matters because
        // the child list is being changed while it is walked.
        foreach (XmlNode node in xmlBase.DocumentElement.ChildNodes)
        {
            if (int.Parse(node["id"].InnerText) == _id)
            {
                xmlBase.DocumentElement.RemoveChild(node);
                break;
            }
        }
        xmlBase.SaveEncrypt();
    }

    /// <summary>
    /// Função que altera o vencedor de um jogo no arquivo XML
    /// </summary>
    /// <param name="_id">Parametros [int _id]</param>
    public static void Editar(string _caminho, int _id)
    {
        XML xmlBase = new XML(_caminho);
        xmlBase.LoadDecrypt();
        // The path assumes the "jogoPai" root written by RetornarMaiorId for the "jogo" tag. An id
        // with no record leaves linha null.
        XmlNode linha = xmlBase.SelectSingleNode(string.Format("/jogoPai/jogo[id={0}]", _id));

        XmlNode idVencedor = linha.SelectSingleNode("./idVencedor");
        idVencedor.InnerText = "150";

        xmlBase.SaveEncrypt();

    }
}
