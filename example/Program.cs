GameScene game = GameScene.Build();
game.Run(GameScene.FrameTime);
