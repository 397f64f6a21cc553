/*
 * Keeps a RenderTexture canvas that is shown on a generated quad mesh, and stamps a brush texture
 * into it with immediate-mode GL. Awake sizes and clears the canvas from a color or a start
 * texture, builds the quad, and loads the brush shader for the current mode. While the left mouse
 * button is held and drawByCode is false, the mouse is turned into a world point, then into canvas
 * pixels, and stamped there. Consecutive points of a stroke are joined by extra stamps. Callers
 * can also draw, clear, resize and switch between draw and erase through the public methods.
 */
using UnityEngine;
using System;

public class Painting : MonoBehaviour {

    public enum Mode {
        DRAW = 0,
        ERASE
    }

    public Mode mode;
    /// <summary>
    /// Mode whose brush shader is currently loaded; Update compares it with mode to catch changes
    /// made without SetMode, such as in the Inspector.
    /// </summary>
    Mode lastMode;
    public Camera paintingCamera;
    public bool drawByCode = false;
    public Texture startClearTexture;    
    public Material brushMaterial;

    private Texture brushTexture;
    private RenderTexture renderTexture;

    public int renderQueue = 3000;
    public Color startClearColor = Color.clear;
    public Color brushColor = Color.black;
    public float brushScale = 1.0f;
    public bool canvasSizeFollowClearTextureSize = true;
    public int canvasWidth = 100;
    public int canvasHeight = 100;
    /// <summary>
    /// Loop increment, in pixels of distance, between the filler stamps that join two stroke
    /// points; 1 stamps once per pixel.
    /// </summary>
    public int drawStep = 1;

    /// <summary>
    /// Previous stroke point in canvas pixels. Vector3.zero means no stroke is in progress, so a
    /// point exactly at the canvas origin also starts a new stroke.
    /// </summary>
    private Vector3 startPosition = Vector3.zero;
    private Vector3 endPosition = Vector3.zero;

    private void Awake()
    {
        brushTexture = brushMaterial.mainTexture;
        // Without a start texture, the canvas keeps the serialized canvasWidth and canvasHeight
        // and is filled with startClearColor. With one, ClearWithTexture sizes the canvas and
        // copies the texture in.
        if (startClearTexture == null)
        {
            CreateRenderTexture(startClearTexture);
            Clear(startClearColor);
        }
        else
        {
            ClearWithTexture(startClearTexture);
        }
        CreatePaintingMesh();
        SetMode(mode);

        if (paintingCamera == null) paintingCamera = Camera.main;
    }

    private void DrawBrush(RenderTexture destTexture, Vector2 pos, Color color, float scale)
    {
        DrawBrush(destTexture, (int)pos.x, (int)pos.y, color, scale);
    }

    /// <summary>
    /// Stamps the brush texture, scaled by scale and centered on pixel (x, y), in the given color.
    /// GL.LoadOrtho maps 0..1 to the whole target, so pixel edges are divided by the canvas size.
    /// For example, a 32-pixel brush at scale 1 centered at (50, 50) on a 100x100 canvas spans
    /// pixels 34..66, drawn as 0.34..0.66.
    /// </summary>
    private void DrawBrush(RenderTexture destTexture, int x, int y, Color color, float scale)
    {
        brushTexture = brushMaterial.mainTexture;

        Rect brushRect = new Rect(x, y, brushTexture.width, brushTexture.height);

        float left = brushRect.xMin - brushRect.width * scale / 2;
        float right = brushRect.xMin + brushRect.width * scale / 2;
        float back = brushRect.yMin - brushRect.height * scale / 2;
        float forward = brushRect.yMin + brushRect.height * scale / 2;

        // The previously active render target is restored at the end, so later rendering still
        // goes where it did before.
        RenderTexture oldRT = RenderTexture.active;
        RenderTexture.active = destTexture;

        GL.PushMatrix();
        GL.LoadOrtho();

        brushMaterial.SetTexture("_MainTex", brushTexture);
        brushMaterial.SetColor("_Color", color);
        brushMaterial.SetPass(0);


        GL.Begin(GL.QUADS);
        GL.TexCoord2(0, 0);
        GL.Vertex3(left / canvasWidth, back / canvasHeight, 0);

        GL.TexCoord2(1, 0);
        GL.Vertex3(right / canvasWidth, back / canvasHeight, 0);

        GL.TexCoord2(1, 1);
        GL.Vertex3(right / canvasWidth, forward / canvasHeight, 0);

        GL.TexCoord2(0, 1);
        GL.Vertex3(left / canvasWidth, forward / canvasHeight, 0);


        GL.End();


        GL.PopMatrix();


        RenderTexture.active = oldRT;
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && !drawByCode)
        {
            Vector3 worldPos = paintingCamera.ScreenToWorldPoint(Input.mousePosition);
            Draw(worldPos);
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnMouseUp();
        }

        // Loads the matching brush shader once per change of mode.
        if (lastMode != mode)
        {
            if (mode == Mode.DRAW)
                brushMaterial.shader = Resources.Load<Shader>("Shaders/BrushDraw");
            else if (mode == Mode.ERASE)
                brushMaterial.shader = Resources.Load<Shader>("Shaders/BrushErase");

            lastMode = mode;
        }
    }

    /// <summary>
    /// Clearing the start point ends the stroke, so the next point is not joined to this one.
    /// </summary>
    void OnMouseUp()
    {
        startPosition = Vector3.zero;
    }

    /// <summary>
    /// Takes a point in canvas pixels, stamps it, and fills the gap back to the previous point if a
    /// stroke is in progress. For example, with previous (10, 10), new (14, 13) and drawStep 1, the
    /// distance is 5, so stamps go at ratios 0, 0.2, 0.4, 0.6 and 0.8: (10, 10), (10.8, 10.6) and
    /// on up to (13.2, 12.4).
    /// </summary>
    void OnMouseMove(Vector3 pos)
    {
        endPosition = pos;

        DrawBrush(renderTexture, (int)endPosition.x, (int)endPosition.y, brushColor, brushScale);

        if (startPosition.Equals(Vector3.zero))
        {
            startPosition = endPosition;
        }
        else
        {
            var distance = Vector3.Distance(startPosition, endPosition);
            if (distance > 1)
            {
                int step = (int)distance;
                for (int i = 0; i < step; i += drawStep)
                {
                    float offsetX = endPosition.x - startPosition.x;
                    float offsetY = endPosition.y - startPosition.y;

                    float ratio = i / distance;

                    var newPosition = new Vector2(startPosition.x + offsetX * ratio, startPosition.y + offsetY * ratio);

                    DrawBrush(renderTexture, newPosition, brushColor, brushScale);
                }
            }

            startPosition = endPosition;
        }
    }

    /// <summary>
    /// Replaces the canvas render texture with one that has 24-bit depth and ARGB32 color,
    /// destroying the old one, and puts it on the renderer's material. A null texture keeps the
    /// current canvas size.
    /// </summary>
    void CreateRenderTexture(Texture clearTexture)
    {
        if (clearTexture != null && canvasSizeFollowClearTextureSize)
        {
            canvasWidth = clearTexture.width;
            canvasHeight = clearTexture.height;
        }

        if (renderTexture != null) Destroy(renderTexture);
        renderTexture = new RenderTexture(canvasWidth, canvasHeight, 24, RenderTextureFormat.ARGB32);

        var mr = GetComponent<MeshRenderer>();
        if (mr == null)
        {
            mr = gameObject.AddComponent<MeshRenderer>();
        }

        mr.material.mainTexture = renderTexture;
    }

    /// <summary>
    /// Builds a quad centered on the object, in local units equal to canvas pixels, showing the
    /// canvas texture. Halving uses integer division, so an odd width such as 101 puts the vertices
    /// at -50 and 50.
    /// </summary>
    void CreatePaintingMesh()
    {
        var mf = GetComponent<MeshFilter>();

        if (mf == null)
        {
            mf = gameObject.AddComponent<MeshFilter>();
        }

        var mr = GetComponent<MeshRenderer>();
        if (mr == null)
        {
            mr = gameObject.AddComponent<MeshRenderer>();
        }
        mr.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        mr.material.mainTexture = renderTexture;
        mr.material.renderQueue = this.renderQueue;

        Vector3[] vertices = new Vector3[4];
        vertices[0] = new Vector3(-canvasWidth / 2, -canvasHeight / 2, 0);
        vertices[1] = new Vector3(-canvasWidth / 2, canvasHeight / 2, 0);
        vertices[2] = new Vector3(canvasWidth / 2, canvasHeight / 2, 0);
        vertices[3] = new Vector3(canvasWidth / 2, -canvasHeight / 2, 0);

        mf.mesh.vertices = vertices;

        Vector2[] uv = new Vector2[4];

        uv[0] = new Vector2(0, 0);
        uv[1] = new Vector2(0, 1);
        uv[2] = new Vector2(1, 1);
        uv[3] = new Vector2(1, 0);

        mf.mesh.uv = uv;

        int[] triangles = new int[6] { 0, 1, 2, 2, 3, 0 };

        mf.mesh.triangles = triangles;
    }

    /// <summary>
    /// Turns a world point into canvas pixels. The point is moved into the object's local space,
    /// where the quad is centered, then shifted by half the canvas so the bottom-left corner
    /// becomes (0, 0). On a 100x100 canvas, local (0, 0) becomes (50, 50).
    /// </summary>
    Vector2 CalculatePositionInTexture(Vector3 worldPoint)
    {
        Vector3 posInPlane = transform.InverseTransformPoint(worldPoint);

        float posX = posInPlane.x - (-canvasWidth / 2);
        float posY = posInPlane.y - (-canvasHeight / 2);

        return new Vector2(posX, posY);
    }

    void Clear(RenderTexture destTexture, Color color)
    {
        RenderTexture oldRT = RenderTexture.active;
        RenderTexture.active = destTexture;
        GL.PushMatrix();
        GL.Clear(true, true, color);
        GL.PopMatrix();
        RenderTexture.active = oldRT;
    }

    /// <summary>
    /// draw the texture by world point
    /// </summary>
    /// <param name="worldPoint"></param>
    public void Draw(Vector3 worldPoint)
    {
        Vector2 pos = CalculatePositionInTexture(worldPoint);
        OnMouseMove((Vector3)pos);
    }

    public RenderTexture GetRenderTexture()
    {
        return renderTexture;
    }

    /// <summary>
    /// Only the fields and the quad vertices change; the render texture keeps its size until
    /// CreateRenderTexture runs again.
    /// </summary>
    public void SetCanvasSize(int width, int height)
    {
        canvasWidth = width;
        canvasHeight = height;
        var mf = GetComponent<MeshFilter>();

        if (mf == null)
        {
            mf = gameObject.AddComponent<MeshFilter>();
        }

        Vector3[] vertices = new Vector3[4];
        vertices[0] = new Vector3(-canvasWidth / 2, -canvasHeight / 2, 0);
        vertices[1] = new Vector3(-canvasWidth / 2, canvasHeight / 2, 0);
        vertices[2] = new Vector3(canvasWidth / 2, canvasHeight / 2, 0);
        vertices[3] = new Vector3(canvasWidth / 2, -canvasHeight / 2, 0);

        mf.mesh.vertices = vertices;
    }

    public void SetCanvasColor(Color newColor)
    {
        var mf = GetComponent<MeshFilter>();

        if (mf == null)
        {
            mf = gameObject.AddComponent<MeshFilter>();
        }

        Color[] colors = new Color[4];
        colors[0] = newColor;
        colors[1] = newColor;
        colors[2] = newColor;
        colors[3] = newColor;

        mf.mesh.colors = colors;
    }

    public void Clear(Color color)
    {
        Clear(renderTexture, color);
    }

    /// <summary>
    /// Recreates the canvas at newTexture's size and clears it to transparent. It then resizes the
    /// quad to match and draws newTexture over the whole canvas with a temporary white-tinted
    /// material, which is destroyed afterwards.
    /// </summary>
    public void ClearWithTexture(Texture newTexture)
    {
        CreateRenderTexture(newTexture);
        Clear(Color.clear);
        SetCanvasSize(renderTexture.width, renderTexture.height);

        RenderTexture oldRT = RenderTexture.active;
        RenderTexture.active = renderTexture;

        GL.PushMatrix();
        GL.LoadOrtho();

        Material mat = new Material(Shader.Find("Painting/BrushDraw"));

        mat.SetTexture("_MainTex", newTexture);
        mat.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        mat.SetPass(0);


        GL.Begin(GL.QUADS);
        GL.TexCoord2(0, 0);
        GL.Vertex3(0, 0, 0);

        GL.TexCoord2(1, 0);
        GL.Vertex3(1, 0, 0);

        GL.TexCoord2(1, 1);
        GL.Vertex3(1, 1, 0);

        GL.TexCoord2(0, 1);
        GL.Vertex3(0, 1, 0);

        GL.End();

        GL.PopMatrix();

        RenderTexture.active = oldRT;
        Destroy(mat);
    }

    /// <summary>
    /// Sets both mode and lastMode, so Update does not load again the shader that is loaded here.
    /// </summary>
    public void SetMode(Mode newMode)
    {
        this.mode = newMode;
        this.lastMode = newMode;

        if (mode == Mode.DRAW)
            brushMaterial.shader = Resources.Load<Shader>("Shaders/BrushDraw");
        else if (mode == Mode.ERASE)
            brushMaterial.shader = Resources.Load<Shader>("Shaders/BrushErase");

    }

}
