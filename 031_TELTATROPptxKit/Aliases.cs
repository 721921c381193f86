global using TextAlignment = Aspose.Slides.TextAlignment;
