/*
 * Describes a team with an id, a name, three strength ratings, a country flag, a display colour
 * and a cached flag texture, and provides the fixed roster plus lookups. loadTeams builds the
 * roster. The lookups and RetornaTime search Global.teamsList, so that global must already hold
 * the teams. getFlag loads a team's flag image through Unity's Resources on first request and
 * keeps it on the team.
 */
using UnityEngine;
using System.Collections;
using System;

public class Team{
   /// <summary>
   /// _caminhoParametro is not used; the id is looked up in Global.teamsList, and null comes back
   /// when no team has it.
   /// </summary>
   public static Team RetornaTime(int _id, string _caminhoParametro)
    {
        return Team.loadTeam(_id);
    }

    public int Id{
        get;
        set;
    }
    public string Nome { 
        get; 
        set; 
    }

    /// <summary>
    /// Defesa, Ataque and Forca are summed by Jogo.ResolveJogo to weigh each side's chance of
    /// winning.
    /// </summary>
    public int Defesa{
        get;
        set;
    }
    public int Ataque{
        get;
        set;
    }
    public int Forca {
        get; 
        set;
    }
    /// <summary>
    /// Chooses the folder getFlag loads the flag from.
    /// </summary>
    public bool isCountry {
        get;
        set;
    }
    public Color color {
        get;
        set;
    }
    /// <summary>
    /// Cache filled by getFlag; it stays null until a load finds the asset.
    /// </summary>
    public Texture2D texture {
        get;
        set;
    }

    /// <summary>
    /// Linear scan with an exact, case-sensitive match on Nome; it returns the first match or null.
    /// Every entry is cast to Team, so the list must hold only Team objects.
    /// </summary>
    public static Team loadTeam(string aName) {
        Team t = null;
        for (int i = 0; i < Global.teamsList.Count; i++) {
            t = (Team)Global.teamsList[i];
            if (t.Nome.Equals(aName)) {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan keyed on Id; with the unique ids 0 to 23 at most one team matches.
    /// </summary>
    public static Team loadTeam(int aId) {
        Team t = null;
        for (int i = 0; i < Global.teamsList.Count; i++) {
            t = (Team)Global.teamsList[i];
            if (t.Id==aId) {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call with 24 teams: ids 0 to 7 are colour teams and 8 to 23
    /// countries, and each id equals its list position. Nome is also the flag resource name in
    /// getFlag, so renaming a team needs a matching asset.
    /// </summary>
    public static ArrayList loadTeams() {
		ArrayList teamsList = new ArrayList ();
        Team t;

        t = new Team();
        t.Id = 0;
        t.Nome = "Black";
        // Colour channels are red, green, blue and alpha from 0 to 1; alpha 1 is opaque.
        t.color = new Color(.15F, .15F, .15F, 1F);
        t.Defesa = 9;
        t.Ataque = 9;
        t.Forca = 10;
        t.isCountry = false;
        teamsList.Add(t);

        t = new Team();
        t.Id = 1;
        t.Nome = "Red";
        t.color = new Color(.5F, .0F, .0F, 1F);
        t.Defesa = 9;
        t.Ataque = 8;
        t.Forca = 10;
        t.isCountry = false;
        teamsList.Add(t);


        t = new Team();
        t.Id = 2;
        t.Nome = "Blue";
        t.color = new Color(.2F, .35F, 1F, 1F);
        t.Defesa = 8;
        t.Ataque = 7;
        t.Forca = 10;
        t.isCountry = false;
        teamsList.Add(t);

        t = new Team();
        t.Id = 3;
        t.Nome = "Yellow";
        t.color = new Color(.80F, .70F, .10F, 1F);
        t.Defesa = 6;
        t.Ataque = 7;
        t.Forca = 9;
        t.isCountry = false;
        teamsList.Add(t);

        t = new Team();
        t.Id = 4;
        t.Nome = "Orange";
        t.color = new Color(1F, .35F, .0F, 1F);
        t.Defesa = 7;
        t.Ataque = 6;
        t.Forca = 9;
        t.isCountry = false;
        teamsList.Add(t);

        t = new Team();
        t.Id = 5;
        t.Nome = "Green";
        t.color = new Color(0F, .5F, .0F, 1F);
        t.Defesa = 6;
        t.Ataque = 5;
        t.Forca = 9;
        t.isCountry = false;
        teamsList.Add(t);

        t = new Team();
        t.Id = 6;
        t.Nome = "White";
        t.color = new Color(.70F, .70F, .70F, 1F);
        t.Defesa = 5;
        t.Ataque = 5;
        t.Forca = 8;
        t.isCountry = false;
        teamsList.Add(t);

        t = new Team();
        t.Id = 7;
        t.Nome = "Puple";
        t.color = new Color(.70F, .05F, .70F, 1F);
        t.Defesa = 5;
        t.Ataque = 4;
        t.Forca = 8;
        t.isCountry = false;
        teamsList.Add(t);

        // paises

        t = new Team();
        // China has the top sum, 10+10+10 = 30, so against Black (28) its share in ResolveJogo is
        // 30/58, about 51.7%.
        t.Id = 8;
        t.Nome = "China";
        t.color = new Color (.5F, .0F, .0F, 1F);
		t.Defesa = 10;
		t.Ataque = 10;
		t.Forca = 10;
        t.isCountry = true;
		teamsList.Add (t);

        t = new Team();
        t.Id = 9;
        t.Nome = "South_Korea";
        t.color = new Color(.70F, .70F, .70F, 1F);
        t.Defesa = 9;
        t.Ataque = 9;
        t.Forca = 10;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 10;
        t.Nome = "Sweden";
        t.color = new Color(.2F, .35F, 1F, 1F);
        t.Defesa = 8;
        t.Ataque = 9;
        t.Forca = 10;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 11;
        t.Nome = "Japan";
        t.color = new Color(.70F, .70F, .70F, 1F);
        t.Defesa = 8;
        t.Ataque = 9;
        t.Forca = 10;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 12;
        t.Nome = "Germany";
        t.color = new Color(.15F, .15F, .15F, 1F);
        t.Defesa = 8;
        t.Ataque = 8;
        t.Forca = 9;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 13;
        t.Nome = "France";
        t.color = new Color (.0F, .0F, .5F, 1F);
		t.Defesa = 8;
		t.Ataque = 8;
		t.Forca = 9;
        t.isCountry = true;
		teamsList.Add (t);

        t = new Team();
        t.Id = 14;
        t.Nome = "England";
        t.color = new Color(.70F, .70F, .70F, 1F);
        t.Defesa = 7;
        t.Ataque = 8;
        t.Forca = 9;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 15;
        t.Nome = "Hong_Kong";
        t.color = new Color(.50F, .0F, .0F, 1F);
        t.Defesa = 7;
        t.Ataque = 8;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 16;
        t.Nome = "Hungary";
        t.color = new Color(.50F, .0F, .0F, 1F);
        t.Defesa = 7;
        t.Ataque = 7;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 17;
        t.Nome = "Austria";
        t.color = new Color(.50F, .0F, .0F, 1F);
        t.Defesa = 6;
        t.Ataque = 6;
        t.Forca = 9;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 18;
        t.Nome = "Brazil";
        t.color = new Color(.0F, .50F, .0F, 1F);
        t.Defesa = 7;
        t.Ataque = 6;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 19;
        t.Nome = "EUA";
        t.color = new Color(.2F, .35F, 1F, 1F);
        t.Defesa = 6;
        t.Ataque = 8;
        t.Forca = 9;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 20;
        t.Nome = "Scotland";
        t.color = new Color(.60F, .30F, 1F, 1F);
        t.Defesa = 6;
        t.Ataque = 6;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 21;
        t.Nome = "North_Korea";
        t.color = new Color(.0F, .30F, .65F, 1F);
        t.Defesa = 6;
        t.Ataque = 5;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 22;
        // Argentine and Romania share the lowest country sum, 5+5+8 = 18.
        t.Nome = "Argentine";
        t.color = new Color(.0F, .80F, 1F, 1F);
        t.Defesa = 5;
        t.Ataque = 5;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);

        t = new Team();
        t.Id = 23;
        t.Nome = "Romania";
        t.color = new Color(.80F, .70F, .10F, 1F);
        t.Defesa = 5;
        t.Ataque = 5;
        t.Forca = 8;
        t.isCountry = true;
        teamsList.Add(t);
        
        return teamsList;
	}

    /// <summary>
    /// aName must equal some team's Nome; otherwise loadTeam returns null and reading t.texture
    /// throws. The asset path is the folder plus the name, for example "Country_Flags/Brazil".
    /// </summary>
    public static Texture2D getFlag(string aName) {
        Texture2D img = null;
        Team t = loadTeam(aName);
        
        if (t.texture == null)
        {
            if (t.isCountry)
            {
                // Resources.Load returns null when no asset is found, so texture stays null and
                // the next call tries the load again.
                img = (Texture2D)Resources.Load("Country_Flags/"+aName);
            }
            else {
                img = (Texture2D)Resources.Load("Color_Flags/" + aName);
            }
            // Stores the image on the Team object held in Global.teamsList, so later calls for
            // that team reuse it.
            t.texture = img;
        }
        else {
            img = t.texture;
        }

        return img;
    }
}
