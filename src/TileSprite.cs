/*
 * Builds a grid of NGUI sprites from atlas entries named prefix_row_col, each placed by its
 * top-left corner so the tiles join into one picture. Tiles are made all at once in Start or, when
 * TimeSharingCreate is set, one per frame from Update, walking the grid row by row.
 */
using UnityEngine;

public class TileSprite : MonoBehaviour
{
    public string SpriteNamePrefix = "Tile";
    public UIAtlas UIAtlas;
    public int RowCount = 10;
    public int ColCount = 10;
    public int TileWidth = 128;
    public int TileHeight = 128;
    public int Depth = 0;

    public bool TimeSharingCreate;
    private int rowForTimeSharingCreate;
    private int colForTimeSharingCreate;

    // Use this for initialization
    void Start()
    {
        if (!this.TimeSharingCreate)
            this.CreateTiles();
    }

    // Update is called once per frame
    void Update()
    {
        this.UpdateForTimeSharingCreate();        
    }

    void CreateTiles()
    {
        for (int row = 0; row < this.RowCount; row++)
        {
            for (int col = 0; col < this.ColCount; col++)
            {
                this.CreateTile(row, col);
            }
        }
    }

    string GetTileName(int row, int col)
    {
        // Row 2, column 3 with the default prefix gives Tile_2_3, used as both object and sprite
        // name.
        return this.SpriteNamePrefix + "_" + row + "_" + col;
    }

    string GetSpriteName(int row, int col)
    {
        return this.GetTileName(row, col);
    }

    bool IsDirtySprite(string spriteName)
    {
        UISpriteData data = this.UIAtlas.GetSprite(spriteName);
        // Entries at most one pixel wide are skipped; a name missing from the atlas does not
        // count, so its tile is still created.
        return data != null && data.width <= 1;
    }

    void CreateTile(int row, int col)
    {
        string spriteName = this.GetSpriteName(row, col);
        if (!this.IsDirtySprite(spriteName))
        {
            GameObject tile = new GameObject(this.GetTileName(row, col));
            UISprite tileSprite = tile.AddComponent<UISprite>();
            tileSprite.atlas = this.UIAtlas;
            tileSprite.spriteName = spriteName;
            tileSprite.width = this.TileWidth;
            tileSprite.height = this.TileHeight;
            tileSprite.pivot = UIWidget.Pivot.TopLeft;
            tileSprite.depth = this.Depth;
            tile.transform.parent = this.gameObject.transform;
            tile.transform.ExResetLocal();
            // Rows go down and columns right: with 128-pixel tiles, row 2 column 3 sits at (384,
            // -256).
            tile.transform.localPosition = new Vector3(col * this.TileWidth, -row * this.TileHeight, 0);
        }
    }

    void UpdateForTimeSharingCreate()
    {
        if (!TimeSharingCreate)
            return;
        
        if (this.rowForTimeSharingCreate >= this.RowCount)
            return;
        this.CreateTile(this.rowForTimeSharingCreate, this.colForTimeSharingCreate);

        this.colForTimeSharingCreate++;
        // The column wraps to 0 on the next row after the last column; once the row reaches
        // RowCount nothing more is made, so a 10 by 10 grid takes 100 frames.
        if (this.rowForTimeSharingCreate < this.RowCount && colForTimeSharingCreate == this.ColCount)
        {
            this.rowForTimeSharingCreate++;
            this.colForTimeSharingCreate = 0;
        }

    }


}
