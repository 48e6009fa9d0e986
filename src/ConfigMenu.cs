/*
 * Builds a settings screen with two toggle buttons for match length and difficulty plus back and
 * ok buttons, and applies button events to the static settings on Game. Each toggle calls its
 * Config helper once with true to change the stored value and again with false to get the text for
 * the button caption, so caption and setting stay in step. Ok loads scene 1, and back returns to
 * the owner menu through the MenuManager.
 */
using System;
using UnityEngine;

public class ConfigMenu : Menu {
    private ItemMenu buttonDifficulty;
    private ItemMenu buttonBestOf;
    private MenuManager manager;
    
    public ConfigMenu( int aIndex, MenuManager aManager, Menu aOwner ) : base( aIndex, "Config", aOwner ) {
        this.configure();
        this.manager = aManager;
    }

    //..
    public void configure() {
        // All buttons share one Rect that is overwritten before each use. Toggles are square,
        // sized from 30% of the screen height, and sit side by side at the top; back and ok are
        // half as tall and sit in the bottom-left and bottom-right corners.
        Rect rect = new Rect( 0, 0, 0, 0 );
        float width = Screen.height * 0.3f;
        float height = Screen.height * 0.3f;
        int nItems = 0;

        //..
        this.buttonBestOf = new ItemMenu( ItemMenu.TypeComponent.cp_button, "bestOf" );
        rect.width = width;
        rect.height = height;
        rect.x = 0;
        rect.y = 0;
        this.buttonBestOf.configureGUI( rect, "Best Of: \n" + ConfigBestOf( false ) );
        this.AddItem( buttonBestOf );
        nItems++;

        //..
        this.buttonDifficulty = new ItemMenu( ItemMenu.TypeComponent.cp_button, "difficulty" );
        rect.width = width;
        rect.height = height;
        rect.x = 0 + width;
        rect.y = 0;
        this.buttonDifficulty.configureGUI( rect, "Difficulty: \n" + ConfigDifficulty( false ) );
        this.AddItem( buttonDifficulty );
        nItems++;

        //..
        ItemMenu buttonBack = new ItemMenu( ItemMenu.TypeComponent.cp_button, "back" );
        rect.width = width;
        rect.height = height/2;
        rect.x = 0; 
        rect.y = Screen.height - rect.height;
        buttonBack.configureGUI( rect, "Back" );
        this.AddItem( buttonBack );

        //..
        ItemMenu buttonOk = new ItemMenu( ItemMenu.TypeComponent.cp_button, "ok" );
        rect.width = width;
        rect.height = height / 2;
        rect.x = Screen.width - rect.width;
        rect.y = Screen.height - rect.height;
        buttonOk.configureGUI( rect, "Ok" );
        this.AddItem( buttonOk );
        nItems++;
    }

    //..
    private string ConfigDifficulty( bool aChange ) {
        // Cycles 0, 1, 2, then back to 0; the label is Easy for 0, Medium for 1 and Hard for any
        // other value.
        if( aChange ) {
            // Moves up by one; values above 1 return to 0.
            if( Game.difficulty <= 1 ) {
                Game.setDifficulty( Game.difficulty + 1 );                  
            }
            else {
                Game.setDifficulty( Game.difficulty = 0 );
            }
        }

        if( Game.difficulty == 0 ) {
            return "Easy";
        }
        else if( Game.difficulty == 1 ) {
            return "Medium";
        }
        else {
            return "Hard";
        }
    }

    //..
    private string ConfigBestOf( bool aChange ) {
        if( aChange ) {
            // Toggles between 3 and 5; any other stored value is set to 3 on change.
            if( Game.bestOf == 3 ) {
                Game.bestOf = 5;             
            }
            else {
                Game.bestOf = 3;
            }
        }

        if( Game.bestOf == 3 ) {
            return "3";
        }
        else {
            return "5";
        }
    }

    //..
    public void OnButtonEvents( string aEvent ) {
        // Events are matched by the name given to each ItemMenu in configure.
        if( aEvent.Equals( "bestOf" ) ) {
            ConfigBestOf( true );
            buttonBestOf.setText( "Best Of: \n" + ConfigBestOf( false ) );
        }
        else if( aEvent.Equals( "difficulty" ) ) {
            ConfigDifficulty( true );
            buttonDifficulty.setText( "Difficulty: \n" + ConfigDifficulty( false ) );          
        }
        else if( aEvent.Equals( "ok" ) ) {
            Application.LoadLevel (1);                     
        }
        else if( aEvent.Equals( "back" ) ) {
            manager.back( this.getOwner() );
        }
    }
}
